/*
 * A city, tied to its state by StateId.
 */
namespace gardenor.lims.adminpanel.City;

public class City : Common.INamedEntity
{
    public Guid Id { get; set; }
    public Guid StateId { get; set; }
    public string Name { get; set; }
}
