namespace gardenor.lims.adminpanel.Country;

public class Country
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
