/*
 * Insurance provider entity: a named entity with a category and an optional requirements form.
 */
namespace gardenor.lims.adminpanel.InsuranceProvider;

public class InsuranceProvider : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid ProviderCategoryId { get; set; }
    public Guid? LinkedRequirementsFormId { get; set; }
}
