/*
 * Shows the referring facility create modal; GET loads no data.
 */
namespace gardenor.lims.adminpanel.Web.Pages.ReferringFacility.CreateModal
{
    [Authorize("Adminpanel.ReferringFacility.Create")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {

        }
    }
}
