/*
 * Takes the price list's Id and Name from the query on GET so the log view can show them. Nothing
 * is loaded here.
 */
namespace gardenor.lims.adminpanel.Web.Pages.MainPriceList.MainPriceListLogs
{
    [Authorize("Adminpanel.MainPriceList.ViewLogs")]
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        [BindProperty(SupportsGet = true)]
        public string Name { get; set; }
        public void OnGet()
        {
        }
    }
}
