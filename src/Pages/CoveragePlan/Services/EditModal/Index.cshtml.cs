/*
 * Serves the GET side of an edit modal for a coverage-plan service, limited to users with the
 * manage-services permission. Both ids bind from the request before the handler runs. The handler
 * reads the plan for its lock flag and the service for display values. It then copies the
 * service's editable price and flag fields into a new update DTO that the form posts back.
 */
using gardenor.lims.adminpanel.CoveragePlan;
using gardenor.lims.adminpanel.CoveragePlanService;
using gardenor.lims.adminpanel.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.Services.EditModal;

[Authorize(adminpanelPermissions.CoveragePlan.ManageCoveragePlanServices)]
public class IndexModel : adminpanelPageModel
{
    /// <summary>
    /// SupportsGet makes this id bind on GET, so OnGetAsync sees the requested value instead of
    /// Guid.Empty.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid CoveragePlanServiceId { get; set; }

    [BindProperty(SupportsGet = true)]
    public Guid CoveragePlanId { get; set; }

    /// <summary>
    /// These display values are not bound, so they are filled on GET only and are not posted back
    /// with the form.
    /// </summary>
    public bool LockSynchronization { get; set; }
    public string ServiceName { get; set; }
    public Guid? MainPriceListId { get; set; }

    [BindProperty]
    public CreateUpdateCoveragePlanServiceDto Service { get; set; } = new CreateUpdateCoveragePlanServiceDto();
    private readonly ICoveragePlanAppService CoveragePlanAppService;
    private readonly ICoveragePlanServiceAppService CoveragePlanServiceAppService;

    public IndexModel(ICoveragePlanAppService coveragePlanAppService, ICoveragePlanServiceAppService coveragePlanServiceAppService)
    {
        CoveragePlanAppService = coveragePlanAppService;
        CoveragePlanServiceAppService = coveragePlanServiceAppService;
    }

    public async Task OnGetAsync()
    {
        var coveragePlan = (await CoveragePlanAppService.GetAsync(CoveragePlanId)).Value;
        LockSynchronization = coveragePlan.LockSynchronization;
        var service = (await CoveragePlanServiceAppService.GetAsync(CoveragePlanServiceId)).Value;
        ServiceName = service.ServiceName;
        MainPriceListId = service.MainPriceListId;
        // Only the editable fields go into the DTO. ServiceName and MainPriceListId stay on the
        // page model for display.
        Service = new CreateUpdateCoveragePlanServiceDto
        {
            ServiceId = service.ServiceId,
            ServicePrice = service.ServicePrice,
            InsuranceCoveragePrice = service.InsuranceCoveragePrice,
            PatientPrice = service.PatientPrice,
            PatientPercentage = service.PatientPercentage,
            InsuranceCoveragePercentage = service.InsuranceCoveragePercentage,
            Refundable = service.Refundable,
            RefundablePercentage = service.RefundablePercentage,
            Taxable = service.Taxable,
            PreAuthorization = service.PreAuthorization,
            Discountable = service.Discountable
        };
    }
}
