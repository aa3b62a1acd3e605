/*
 * A nationality entity holding only its identifier and display name.
 */
namespace gardenor.lims.adminpanel.Nationality;

public class Nationality : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
