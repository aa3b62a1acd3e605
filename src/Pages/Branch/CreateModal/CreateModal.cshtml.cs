/*
 * Fills the branch create modal's insurance provider dropdown. OnGetAsync fetches providers from
 * the insurance provider service and appends each one as an option whose value is its Id.
 */
using gardenor.lims.adminpanel.InsuranceProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.Branch.CreateModal;

[Authorize(adminpanelPermissions.Branch.Create)]
public class IndexModel : adminpanelPageModel
{
    private readonly IInsuranceProviderAppService _insuranceProviderAppService;

    /// <summary>
    /// The list starts with a "Please Select" option whose value is empty, so providers are added
    /// after it and do not replace it.
    /// </summary>
    public List<SelectListItem> InsuranceProvider { get; set; } = new () { new SelectListItem("Please Select", "") };

    public IndexModel(IInsuranceProviderAppService insuranceProviderAppService)
    {
        _insuranceProviderAppService = insuranceProviderAppService;
    }

    public async Task OnGetAsync()
    {
        var insuranceProvider = (await _insuranceProviderAppService.GetInsuranceProvidersSelectTwoListAsync()).Value;
        InsuranceProvider.AddRange(insuranceProvider.Select(s => new SelectListItem(s.Text, s.Id.ToString())));
    }
}
