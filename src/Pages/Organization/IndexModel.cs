/*
 * Shows the organization page behind its policy; OnGet loads nothing.
 */
namespace gardenor.lims.adminpanel.Web.Pages.Organization
{
    [Authorize("Adminpanel.Organization")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {
        }
    }
}
