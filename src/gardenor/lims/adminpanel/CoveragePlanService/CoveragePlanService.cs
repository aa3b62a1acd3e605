namespace gardenor.lims.adminpanel.CoveragePlanService;

/// <summary>A service in a coverage plan: its price, the patient's and the insurance's shares and flags.</summary>
public class CoveragePlanService : CreateUpdateCoveragePlanServiceDto
{
    public Guid Id { get; set; }
    public Guid CoveragePlanId { get; set; }

    /// <summary>The main price list the service price comes from, when it comes from one.</summary>
    public Guid? MainPriceListId { get; set; }
}
