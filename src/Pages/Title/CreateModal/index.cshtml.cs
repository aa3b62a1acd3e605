/*
 * Empty page model for the title create modal, limited to the Adminpanel.Title.Create policy.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Title.CreateModal
{
    [Authorize("Adminpanel.Title.Create")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
