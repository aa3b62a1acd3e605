/*
 * Builds the dropdown for creating a phlebotomist. It fetches the selectable users and the user
 * ids already registered as phlebotomists, then offers only the users not yet registered. POST
 * does no work here.
 */
using gardenor.lims.adminpanel.PritavikUser;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Phlebotomist;

namespace gardenor.lims.adminpanel.Web.Pages.Phlebotomist.CreateModal
{
    [Authorize("Adminpanel.Phlebotomist.Create")]
    public class IndexModel : adminpanelPageModel
    {
        private readonly IPritavikUserAppService PritavikUserAppService;
        private readonly IPhlebotomistAppService PhlebotomistAppService;

        public List<SelectListItem> PritavikUserSelectList { get; set; } = new ();
        public IndexModel(IPritavikUserAppService pritavikUserAppService,
            IPhlebotomistAppService phlebotomistAppService)
        {
            PritavikUserAppService = pritavikUserAppService;
            PhlebotomistAppService = phlebotomistAppService;
        }

        public async Task OnGet()
        {
            List<SelectTwoDto<Guid>> pritavikUsersList = (await PritavikUserAppService.GetSelectTwoPritavikUserListAsync()).Value;
            List<Guid> phlebotomistUsersIdsList = (await PhlebotomistAppService.GetPhlebotomistUserIdListAsync()).Value;

            // Filters out users already in the phlebotomist id list. Example: users A, B and C
            // with phlebotomists [B] give items for A and C, each showing Text with the Guid
            // string as value. List.Contains makes this users × phlebotomists comparisons.
            PritavikUserSelectList = pritavikUsersList.Where(x => !phlebotomistUsersIdsList.Contains(x.Id)).Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();
           
        }

        public void OnPostAsync()
        {
        }
    }
}
