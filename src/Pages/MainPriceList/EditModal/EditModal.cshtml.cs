/*
 * Loads one main price list by the bound Id and passes it to the edit modal view. Id comes from
 * the query on GET and is kept as a hidden input. MainPriceList is bound only on POST, so on GET
 * it holds whatever the app service returned.
 */
using gardenor.lims.adminpanel.MainPriceList;

namespace gardenor.lims.adminpanel.Web.Pages.MainPriceList.EditModal
{
    [Authorize("Adminpanel.MainPriceList.Update")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IMainPriceListAppService MainPriceListAppService;

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public MainPriceListDto MainPriceList { get; set; }

        public IndexModel(IMainPriceListAppService mainPriceListAppService)
        {
            MainPriceListAppService = mainPriceListAppService;
        }

        public async Task OnGetAsync()
        {
            MainPriceList = (await MainPriceListAppService.GetAsync(Id)).Value;
        }
    }
}
