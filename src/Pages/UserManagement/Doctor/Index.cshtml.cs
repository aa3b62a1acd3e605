/*
 * Serves the doctor list page; access requires the Adminpanel.Doctor policy.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.Doctor
{
    [Authorize("Adminpanel.Doctor")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
