namespace gardenor.lims.adminpanel.Service;

public class Service
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
    public string HISCode { get; set; }
    public ServiceFlags Flags { get; set; } = new();

    /// <summary>The questionnaire module's questions asked with the service; null when none were ever set.</summary>
    public List<Guid> QuestionIds { get; set; }

    /// <summary>The services a profile holds.</summary>
    public List<Guid> ChildServiceIds { get; set; } = new();
}
