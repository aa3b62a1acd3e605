using gardenor.lims.adminpanel.Service;

namespace gardenor.lims.adminpanel.MainPriceListService;

/// <summary>A catalog service in a main price list, at its price and with its flags there.</summary>
public class MainPriceListService
{
    public Guid Id { get; set; }
    public Guid MainPriceListId { get; set; }
    public Guid ServiceId { get; set; }
    public decimal Price { get; set; }
    public ServiceFlags Flags { get; set; } = new();
}
