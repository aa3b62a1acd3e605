/*
 * Fetches one referring facility by the Id bound from the query and passes it to the edit modal
 * view. Id stays as a hidden input, and the DTO property binds on POST.
 */
using gardenor.lims.adminpanel.ReferringFacility;

namespace gardenor.lims.adminpanel.Web.Pages.ReferringFacility.EditModal
{
    [Authorize("Adminpanel.ReferringFacility.Update")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IReferringFacilityAppService ReferringFacilityAppService;
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public ReferringFacilityDto ReferringFacility { get; set; }

        public IndexModel(IReferringFacilityAppService referringFacilityAppService)
        {
            ReferringFacilityAppService = referringFacilityAppService;
        }
        public async Task OnGetAsync()
        {
            ReferringFacility = (await ReferringFacilityAppService.GetAsync(Id)).Value;
        }
    }
}
