/*
 * Empty page model for the tag create modal, limited to the Adminpanel.Tag.Create policy.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Tag.CreateModal
{
    [Authorize("Adminpanel.Tag.Create")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
