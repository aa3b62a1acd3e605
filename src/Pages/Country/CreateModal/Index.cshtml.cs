/*
 * Gates the country create modal behind Country.Create; GET loads nothing, so the view renders
 * with no preloaded data.
 */
using gardenor.lims.adminpanel.Country;
using gardenor.lims.adminpanel.Permissions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.Country.CreateModal
{
    [Authorize(adminpanelPermissions.Country.Create)]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
