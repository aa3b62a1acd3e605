/*
 * Stores a region as an id, its city's id and a name.
 */
namespace gardenor.lims.adminpanel.Region;

public class Region
{
    public Guid Id { get; set; }
    public Guid CityId { get; set; }
    public string Name { get; set; }
}
