/*
 * Loads one price-list service entry by the Id bound from the query and gives it to the edit-price
 * modal view. The page is gated by its own update-price policy.
 */
using gardenor.lims.adminpanel.MainPriceListService;

namespace gardenor.lims.adminpanel.Web.Pages.MainPriceListService.EditServicePriceModal
{
    [Authorize("Adminpanel.MainPriceListService.UpdateServicePrice")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IMainPriceListServiceAppService MainPriceListServiceAppService;

        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// SupportsGet lets query values bind here, but binding runs before the handler, and
        /// OnGetAsync then replaces the property with the fetched DTO.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public MainPriceListServiceDto MainPriceListService { get; set; }

        public IndexModel(IMainPriceListServiceAppService mainPriceListServiceAppService)
        {
            MainPriceListServiceAppService = mainPriceListServiceAppService;
        }

        public async Task OnGetAsync()
        {
            MainPriceListService = (await MainPriceListServiceAppService.GetAsync(Id)).Value;
        }
    }
}
