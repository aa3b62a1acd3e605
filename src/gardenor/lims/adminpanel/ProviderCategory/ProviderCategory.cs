/*
 * Stores a provider category as just an id and a name.
 */
namespace gardenor.lims.adminpanel.ProviderCategory;

public class ProviderCategory : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
