namespace gardenor.lims.adminpanel.CoveragePlan;

/// <summary>
/// An insurance provider's plan: its currency, branches, price lists (named so that AutoMapper flattens
/// the DTOs' linked plans into them) and requirements form.
/// </summary>
public class CoveragePlan : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid InsuranceProviderId { get; set; }
    public Guid CurrencyId { get; set; }
    public List<Guid> BranchIds { get; set; } = new();
    public Guid? ParentCoveragePlanPriceListId { get; set; }
    public Guid? ComplementaryCoveragePlanPriceListId { get; set; }
    public Guid? LastComplementaryCoveragePlanPriceListId { get; set; }
    public Guid? LinkedRequirementsFormId { get; set; }
    public bool LockSynchronization { get; set; }
}
