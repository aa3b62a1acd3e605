/*
 * Loads one country for the edit modal, gated by Country.Update. Id binds from the query string on
 * GET and is kept as a hidden input, so it posts back with the bound Country.
 */
using gardenor.lims.adminpanel.Country;
using gardenor.lims.adminpanel.Permissions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.Country.EditModal
{
    [Authorize(adminpanelPermissions.Country.Update)]
    public class IndexModel : adminpanelPageModel
    {

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public CountryDto Country { get; set; }
        private readonly ICountryAppService CountryAppService;

        public IndexModel(ICountryAppService countryAppService)
        {
            CountryAppService = countryAppService;
        }

        public async Task OnGetAsync()
        {
            // Country is filled only here, on GET, straight from the service result's Value.
            Country =  (await CountryAppService.GetAsync(Id)).Value;
        }
    }
}
