/*
 * Shows the nationality page behind its policy; OnGet loads nothing.
 */
namespace gardenor.lims.adminpanel.Web.Pages.Nationality
{
    [Authorize("Adminpanel.Nationality")]
    public class IndexModel : PageModel
    {
        public void OnGet()
        {

        }
    }
}
