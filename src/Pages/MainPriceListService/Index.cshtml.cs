/*
 * Passes the parent price list's Id and name, bound from the query on GET, to the service list
 * view. GET loads no data.
 */
namespace gardenor.lims.adminpanel.Web.Pages.MainPriceListService
{
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid MainPriceListId { get; set; }
        [BindProperty(SupportsGet = true)]
        public string MainPriceListName { get; set; }
        public void OnGet()
        {
        }
    }
}
