/*
 * Stores a refund reason as just an id and a name.
 */
namespace gardenor.lims.adminpanel.RefundReason;

public class RefundReason : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
