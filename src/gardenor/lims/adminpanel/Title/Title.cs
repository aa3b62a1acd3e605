/*
 * Stored title record: only an id and a name.
 */
namespace gardenor.lims.adminpanel.Title;

public class Title : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
