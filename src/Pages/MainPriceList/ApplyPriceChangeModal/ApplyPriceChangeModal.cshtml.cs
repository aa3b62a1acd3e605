/*
 * Takes Id and Name from the query, including on GET, so the modal view can echo them back as
 * hidden fields. The GET handler loads no data.
 */
namespace gardenor.lims.adminpanel.Web.Pages.MainPriceList.ApplyPriceChangeModal
{
    [Authorize("Adminpanel.MainPriceList.ApplyPriceChange")]
    public class IndexModel : adminpanelPageModel
    {
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public string Name { get; set; }

        public IndexModel()
        {
        }
        public async Task OnGetAsync()
        {

        }
    }
}
