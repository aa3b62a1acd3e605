/*
 * A price list entity holding only its identifier and display name.
 */
namespace gardenor.lims.adminpanel.MainPriceList;

public class MainPriceList : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
