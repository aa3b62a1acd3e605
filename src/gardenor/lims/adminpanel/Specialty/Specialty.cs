/*
 * Stores a specialty as just an id and a name.
 */
namespace gardenor.lims.adminpanel.Specialty;

public class Specialty : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
