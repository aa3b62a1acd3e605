/*
 * Identity type entity: an id and a name, handled as a named entity.
 */
namespace gardenor.lims.adminpanel.IdentityType;

public class IdentityType : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
