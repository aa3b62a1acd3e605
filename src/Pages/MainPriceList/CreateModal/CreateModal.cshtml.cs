/*
 * Shows the create modal behind its own policy; GET loads no data.
 */
namespace gardenor.lims.adminpanel.Web.Pages.MainPriceList.CreateModal
{
    [Authorize("Adminpanel.MainPriceList.Create")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
