/*
 * Stores a referring facility as just an id and a name.
 */
namespace gardenor.lims.adminpanel.ReferringFacility;

public class ReferringFacility : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
