/*
 * Empty page model for the specialty create modal, limited to the Adminpanel.Specialty.Create
 * policy.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Specialty.CreateModal
{
    [Authorize("Adminpanel.Specialty.Create")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
