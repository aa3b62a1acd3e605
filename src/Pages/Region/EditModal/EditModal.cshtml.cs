/*
 * Fetches one region by the Id bound from the query and passes it to the edit modal. Id is kept as
 * a hidden input for the form, and Region binds on POST.
 */
using gardenor.lims.adminpanel.Region;

namespace gardenor.lims.adminpanel.Web.Pages.Region.EditModal
{
    [Authorize("Adminpanel.Region.Update")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IRegionAppService RegionAppService;

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public RegionDto Region { get; set; }

        public IndexModel(IRegionAppService regionAppService)
        {
            RegionAppService = regionAppService;
        }

        public async Task OnGetAsync()
        {
            Region = (await RegionAppService.GetAsync(Id)).Value;
        }
    }
}
