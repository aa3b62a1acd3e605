/*
 * Empty page model for the tag list page, reachable only under the Adminpanel.Tag policy.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Tag
{
    [Authorize("Adminpanel.Tag")]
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
