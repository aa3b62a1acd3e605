/*
 * One page covers both create and edit. A non-default Id loads the editable DTO, and otherwise the
 * page keeps a fresh one. It also builds the type dropdown from the enum.
 */
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.Organization;

namespace gardenor.lims.adminpanel.Web.Pages.Organization.CreateEdit
{
    [Authorize("Adminpanel.Organization")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IOrganizationAppService OrganizationAppService;
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// This is a public field without BindProperty, so it only carries data to the view on GET
        /// and is not filled from a POST.
        /// </summary>
        public CreateUpdateOrganizationDto Organization = new CreateUpdateOrganizationDto();
        /// <summary>
        /// SelectList built from bare enum values uses each value's ToString for both text and
        /// value, and the list holds every member of the enum.
        /// </summary>
        public SelectList TypeList { get; set; } = new SelectList(Enum.GetValues(typeof(OrganizationTypeEnum)));

        public IndexModel(IOrganizationAppService organizationAppService)
        {
            OrganizationAppService = organizationAppService;
        }

        public async Task OnGetAsync()
        {
            if (Id != default)
            {
                Organization = (await OrganizationAppService.GetOrganizationForUpdateAsync(Id)).ValueOrDefault;
            }
        }
    }
}
