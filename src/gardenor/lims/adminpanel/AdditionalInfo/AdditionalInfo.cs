namespace gardenor.lims.adminpanel.AdditionalInfo;

/// <summary>One stored value of an additional info type for a record (a user, doctor, patient, ...).</summary>
public class AdditionalInfo
{
    public Guid Id { get; set; }
    public string EntityType { get; set; }
    public Guid EntityId { get; set; }
    public Guid AdditionalInfoTypeId { get; set; }
    public string AdditionalInfoValue { get; set; }
}
