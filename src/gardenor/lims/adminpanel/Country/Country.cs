/*
 * A country as stored: an id and a name.
 */
namespace gardenor.lims.adminpanel.Country;

public class Country : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
