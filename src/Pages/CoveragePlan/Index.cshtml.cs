/*
 * Loads the currency choices for the coverage plan page of one insurance provider. The provider's
 * id and name bind from the query string on GET. OnGetAsync asks the currency service for its
 * select-two list and turns each entry into a SelectListItem, with the entry text shown and its id
 * as the value.
 */
using gardenor.lims.adminpanel.Currency;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan;

[Authorize(adminpanelPermissions.CoveragePlan.Default)]
public class IndexModel : adminpanelPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid InsuranceProviderId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string InsuranceProviderName { get; set; }
    private readonly ICurrencyAppService CurrencyAppService;
    public List<SelectListItem> CurrenciesSelectList { get; set; } = new List<SelectListItem>();

    public IndexModel(ICurrencyAppService currencyAppService)
    {
        CurrencyAppService = currencyAppService;
    }

    public async Task OnGetAsync()
    {
        var response = await CurrencyAppService.GetCurrenciesSelectTwoListAsync();
        // The list is rebuilt from Value, so an empty currency list leaves the dropdown with no
        // options. Each Guid id is turned into its string form as the option value.
        CurrenciesSelectList = response.Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())).ToList();
    }
}
