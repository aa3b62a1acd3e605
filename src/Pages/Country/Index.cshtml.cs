/*
 * Gates the country list page behind Country.Default; OnGet loads no data into the model.
 */
using gardenor.lims.adminpanel.Country;
using gardenor.lims.adminpanel.Permissions;
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Country
{
    [Authorize(adminpanelPermissions.Country.Default)]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
