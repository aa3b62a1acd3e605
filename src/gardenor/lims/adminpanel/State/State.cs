/*
 * Stored state record, tied to one country by CountryId.
 */
namespace gardenor.lims.adminpanel.State;

public class State : Common.INamedEntity
{
    public Guid Id { get; set; }
    public Guid CountryId { get; set; }
    public string Name { get; set; }
}
