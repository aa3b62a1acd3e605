/*
 * Loads a branch for the edit modal and builds two dependent dropdowns. The first lists the
 * insurance providers linked to this branch. The second, filled only when the branch already has a
 * provider, lists that provider's coverage plans for the branch. Options that match the branch's
 * stored provider and plan are marked selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Branch;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace gardenor.lims.adminpanel.Web.Pages.Branch.EditModal;

[Authorize(adminpanelPermissions.Branch.Update)]

public class IndexModel : adminpanelPageModel
{
    private readonly IBranchAppService BranchAppService;
    public bool HasCoveragePlans { get; set; }
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public BranchDto Branch { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
    public List<SelectListItem> InsuranceProvider { get; set; } = new ()
    {
        new SelectListItem("Please Select", "")
    };

    public List<SelectListItem> CoveragePlan { get; set; } = new()
    {
        new SelectListItem("Please Select", "")
    };

    public IndexModel(IBranchAppService branchAppService)
    {
        BranchAppService = branchAppService;
    }

    public async Task OnGetAsync()
    {
        Branch = (await BranchAppService.GetAsync(Id)).Value;
        var insuranceProvider = (await BranchAppService.GetBranchInsuranceProvidersSelectTwoListAsync(Id)).Value;
        // True when the branch has at least one linked provider; the count is taken from the
        // service list, so the placeholder is not counted.
        HasCoveragePlans = insuranceProvider.Count > 0;
        // An option is selected only when the branch has a provider and the Ids match; both the
        // null check and the ?. guard against the no-provider case.
        InsuranceProvider.AddRange(insuranceProvider.Select(i => new SelectListItem(i.Text, i.Id.ToString(),
            Branch.InsuranceProvider != null && i.Id == Branch.InsuranceProvider?.InsuranceProviderId)));

        // The plan list is filled only for a set, non-default provider Id. Otherwise it keeps just
        // the placeholder: for example, a branch with no provider shows a plan dropdown holding
        // only "Please Select".
        if (Branch.InsuranceProvider != null && Branch.InsuranceProvider.InsuranceProviderId != default)
        {
            var coveragePlan = (await BranchAppService.GetBranchCoveragePlansSelectTwoListByProviderIdAsync(Id, Branch.InsuranceProvider.InsuranceProviderId)).Value;
            CoveragePlan.AddRange(coveragePlan.Select(i => new SelectListItem(i.Text, i.Id.ToString(),
                Branch.CoveragePlan != null && i.Id == Branch.CoveragePlan?.CoveragePlanId)));
        }
    }
}
