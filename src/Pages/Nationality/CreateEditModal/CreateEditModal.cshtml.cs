/*
 * One modal covers both create and edit. With no Id, the page keeps the empty DTO set on the
 * property. With an Id, it fetches the editable DTO from the app service.
 */
using gardenor.lims.adminpanel.Nationality;

namespace gardenor.lims.adminpanel.Web.Pages.Nationality.CreateEditModal
{
    [Authorize("Adminpanel.Nationality")]
    public class IndexModel : PageModel
    {
        private INationalityAppService NationalityAppService;
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        [BindProperty]
        public CreateUpdateNationalityDto Nationality { get; set; } = new CreateUpdateNationalityDto();

        public IndexModel(INationalityAppService nationalityAppService)
        {
            NationalityAppService = nationalityAppService;
        }

        public async Task OnGetAsync()
        {
            // A default Guid (all zeros) means create mode, so the fetch is skipped and the fresh
            // DTO stays in place.
            if (Id != default)
            {
                Nationality = (await NationalityAppService.GetNationalityForUpdateAsync(Id)).ValueOrDefault;
            }
        }
    }
}
