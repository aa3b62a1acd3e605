/*
 * A stored currency with a code, an exchange rate and active and default flags, handled as a named
 * entity.
 */
namespace gardenor.lims.adminpanel.Currency;

public class Currency : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
    public decimal ExchangeRate { get; set; }
    public string Description { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
}
