/*
 * Shows the provider category page behind its policy; OnGet loads nothing.
 */
namespace gardenor.lims.adminpanel.Web.Pages.ProviderCategory
{
    [Authorize("Adminpanel.ProviderCategory")]
    public class IndexModel : adminpanelPageModel
    {
        public void OnGet()
        {
        }
    }
}
