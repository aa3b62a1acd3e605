/*
 * Takes MainPriceListId from the query on GET so the create-service modal view can use it. Nothing
 * is loaded.
 */
namespace gardenor.lims.adminpanel.Web.Pages.MainPriceListService.CreateServiceModal
{
    [Authorize("Adminpanel.MainPriceListService.Create")]
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid MainPriceListId { get; set; }
        public void OnGet()
        {

        }
    }
}
