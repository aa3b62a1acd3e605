/*
 * Loads one city for the edit modal, and only for users with City.Update. Id binds from the query
 * string on GET and is also rendered as a hidden input, so it returns with the posted form next to
 * the bound City.
 */
using gardenor.lims.adminpanel.City;
using gardenor.lims.adminpanel.Permissions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.City.EditModal
{
    [Authorize(adminpanelPermissions.City.Update)]
    public class IndexModel : adminpanelPageModel
    {

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public CityDto City { get; set; }
        private readonly ICityAppService CityAppService;

        public IndexModel(ICityAppService cityAppService)
        {
            CityAppService = cityAppService;
        }

        public async Task OnGetAsync()
        {
            City =  (await CityAppService.GetAsync(Id)).Value;
        }
    }
}
