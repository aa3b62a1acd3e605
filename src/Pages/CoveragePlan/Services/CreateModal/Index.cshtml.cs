/*
 * Backs the modal that adds a service to a coverage plan. CoveragePlanId binds from the query
 * string on GET so the form can carry it.
 */
using gardenor.lims.adminpanel.CoveragePlanService;
using gardenor.lims.adminpanel.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.Services.CreateModal;

[Authorize(adminpanelPermissions.CoveragePlan.ManageCoveragePlanServices)]
public class IndexModel : adminpanelPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid CoveragePlanId { get; set; }

    /// <summary>
    /// Binds only from posted form data. It starts as an empty DTO so the fields can render before
    /// any input.
    /// </summary>
    [BindProperty]
    public CreateUpdateCoveragePlanServiceDto Service { get; set; } = new CreateUpdateCoveragePlanServiceDto();
    private readonly IServiceServiceAppService ServiceAppService;

    public IndexModel(IServiceServiceAppService serviceAppService)
    {
        ServiceAppService = serviceAppService;
    }

    /// <summary>
    /// GET loads nothing; the page renders from the bound plan id and the empty Service.
    /// </summary>
    public async Task OnGetAsync()
    {

    }
}
