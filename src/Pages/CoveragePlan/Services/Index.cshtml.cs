/*
 * Prepares the page that lists the services of one coverage plan. The plan and provider ids and
 * names all arrive from the query string on GET. OnGetAsync then fetches the plan by id only to
 * read its LockSynchronization flag into a page property for the view.
 */
using gardenor.lims.adminpanel.CoveragePlan;
using gardenor.lims.adminpanel.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.Services;

[Authorize(adminpanelPermissions.CoveragePlan.ManageCoveragePlanServices)]
public class IndexModel : adminpanelPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid CoveragePlanId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string CoveragePlanName { get; set; }

    [BindProperty(SupportsGet = true)]
    public Guid InsuranceProviderId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string InsuranceProviderName { get; set; }

    /// <summary>
    /// Not bound, so a query value cannot set it; it is filled only from the stored plan in
    /// OnGetAsync.
    /// </summary>
    public bool LockSynchronization { get; set; }

    private readonly IServiceServiceAppService ServiceAppService;
    private readonly ICoveragePlanAppService CoveragePlanAppService;

    public IndexModel(IServiceServiceAppService serviceAppService, ICoveragePlanAppService coveragePlanAppService)
    {
        ServiceAppService = serviceAppService;
        CoveragePlanAppService = coveragePlanAppService;
    }

    public async Task OnGetAsync()
    {
        // Only the id is used to look the plan up. The plan and provider names shown on the page
        // are the query values as given.
        var coveragePlan = (await CoveragePlanAppService.GetAsync(CoveragePlanId)).Value;
        LockSynchronization = coveragePlan.LockSynchronization;
    }
}
