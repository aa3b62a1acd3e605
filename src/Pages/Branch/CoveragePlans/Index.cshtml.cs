/*
 * Prepares the page that links a branch to price plans. It reads the branch by the bound BranchId
 * for its all-price-plans flag and its name, then builds an insurance provider dropdown from the
 * provider service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Branch;
using gardenor.lims.adminpanel.InsuranceProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace gardenor.lims.adminpanel.Web.Pages.Branch.CoveragePlans;

[Authorize(adminpanelPermissions.Branch.LinkToPricePlans)]
public class IndexModel : adminpanelPageModel
{
    private readonly IBranchAppService BranchAppService;
    private readonly IInsuranceProviderAppService InsuranceProviderAppService;
    [BindProperty(SupportsGet = true)]
    public Guid BranchId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string? BranchName { get; set; }
    /// <summary>
    /// Not bound from the request; it is set from the stored branch on each GET.
    /// </summary>
    public bool LinkToAllPricePlans { get; set; }
    public List<SelectListItem> InsuranceProvidersSelectList { get; set; } = new();

    public IndexModel(IBranchAppService branchAppService, IInsuranceProviderAppService insuranceProviderAppService)
    {
        BranchAppService = branchAppService;
        InsuranceProviderAppService = insuranceProviderAppService;
    }

    public async Task OnGetAsync()
    {
        var branch = (await BranchAppService.GetAsync(BranchId)).Value;
        LinkToAllPricePlans =  branch.LinkToAllPricePlans;
        // A name passed in the request is kept; the stored branch name is used only when none was
        // given or the given one is blank.
        if (string.IsNullOrWhiteSpace(BranchName)) BranchName = branch.Name;

        // The placeholder comes first, and its value is the literal text "null", not an empty
        // string; the providers are appended after it.
        InsuranceProvidersSelectList.Add(new SelectListItem(L["PleaseSelect"].Value, "null"));

        var insuranceProviders = await InsuranceProviderAppService.GetInsuranceProvidersSelectTwoListAsync();

        InsuranceProvidersSelectList.AddRange(insuranceProviders.Value.Select(x =>
            new SelectListItem(x.Text, x.Id.ToString())));
    }

}
