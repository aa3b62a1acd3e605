/*
 * Shows the phlebotomist page behind its policy; OnGet loads nothing.
 */
namespace gardenor.lims.adminpanel.Web.Pages.Phlebotomist
{
    [Authorize("Adminpanel.Phlebotomist")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {
        }
    }
}
