namespace gardenor.lims.adminpanel.Announcement;

public class Announcement
{
    public Guid Id { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }

    /// <summary>The image's record in the file-management module; null when there is none.</summary>
    public Guid? ImageId { get; set; }
}
