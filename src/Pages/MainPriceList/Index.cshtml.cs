/*
 * Shows the main price list page behind its policy; GET loads nothing.
 */
namespace gardenor.lims.adminpanel.Web.Pages.MainPriceList
{
    [Authorize("Adminpanel.MainPriceList")]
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
