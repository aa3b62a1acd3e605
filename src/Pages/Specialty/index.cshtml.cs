/*
 * Empty page model for the specialty list page, reachable only under the Adminpanel.Specialty
 * policy.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Specialty
{
    [Authorize("Adminpanel.Specialty")]
    public class IndexModel : adminpanelPageModel
    {
        public IndexModel()
        {

        }
        public void OnGet()
        {

        }
    }
}
