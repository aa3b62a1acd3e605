/*
 * The same modal handles create and edit for a patient location. A default Id leaves the empty DTO
 * for a new entry, and any other Id replaces it with the editable DTO fetched from the app
 * service.
 */
using gardenor.lims.adminpanel.PatientLocation;

namespace gardenor.lims.adminpanel.Web.Pages.PatientLocation.CreateEditModal
{
    [Authorize("Adminpanel.PatientLocation")]
    public class IndexModel : PageModel
    {
        private IPatientLocationAppService PatientLocationAppService;
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        [BindProperty]
        public CreateUpdatePatientLocationDto PatientLocation { get; set; } = new CreateUpdatePatientLocationDto();

        public IndexModel(IPatientLocationAppService patientLocationAppService)
        {
            PatientLocationAppService = patientLocationAppService;
        }
      

        public async Task OnGetAsync()
        {
            
            // A default Guid means create mode; only an edit request does the lookup.
            if (Id != default)
            {
                PatientLocation = (await PatientLocationAppService.GetPatientLocationForUpdateAsync(Id)).ValueOrDefault;
            }
        }
    }
}
