/*
 * Stored tag record: only an id and a name.
 */
namespace gardenor.lims.adminpanel.Tag;

public class Tag : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
