/*
 * Serves this page behind its policy; OnGet loads no data.
 */
namespace gardenor.lims.adminpanel.Web.Pages.InsuranceProvider
{
    [Authorize("Adminpanel.InsuranceProvider")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {
        }
    }
}
