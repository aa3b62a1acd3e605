/*
 * One modal handles create and edit for a provider category. A default Id keeps the pre-built
 * empty DTO for a new record, and a real Id swaps in the editable DTO from the app service.
 */
using gardenor.lims.adminpanel.ProviderCategory;

namespace gardenor.lims.adminpanel.Web.Pages.ProviderCategory.CreateEditModal
{
    [Authorize("Adminpanel.ProviderCategory")]
    public class IndexModel : adminpanelPageModel
    {
        private IProviderCategoryAppService ProviderCategoryAppService;
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        [BindProperty]
        public CreateUpdateProviderCategoryDto ProviderCategory { get; set; } = new CreateUpdateProviderCategoryDto();

        public IndexModel(IProviderCategoryAppService providerCategoryAppService)
        {
            ProviderCategoryAppService = providerCategoryAppService;
        }

        public async Task OnGetAsync()
        {
            // A default Guid means a new record, so no fetch is made.
            if (Id != default)
            {
                ProviderCategory = (await ProviderCategoryAppService.GetProviderCategoryForUpdateAsync(Id)).ValueOrDefault;
            }
        }
    }
}
