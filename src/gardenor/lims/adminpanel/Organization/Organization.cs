/*
 * An organization entity: identifier, display name and organization type.
 */
namespace gardenor.lims.adminpanel.Organization;

public class Organization : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Enums.OrganizationTypeEnum Type { get; set; }
}
