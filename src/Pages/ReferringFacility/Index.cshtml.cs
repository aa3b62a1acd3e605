/*
 * Shows the referring facility page behind its policy; OnGet loads nothing.
 */
namespace gardenor.lims.adminpanel.Web.Pages.ReferringFacility
{
    [Authorize("Adminpanel.ReferringFacility")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {
        }
    }
}
