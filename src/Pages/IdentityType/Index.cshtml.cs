/*
 * Serves the identity type list page to users holding the identity type permission; GET only
 * renders the page.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using gardenor.lims.adminpanel.Web.Pages;

namespace gardenor.lims.adminpanel.Web.Pages.IdentityType
{
    [Authorize(adminpanelPermissions.IdentityType.Default)]
    public class IndexModel : PageModel
    {
        public void OnGet()
        {

        }
    }
}
