/*
 * Razor page model that takes a posted user record, an additional-info string and a list of
 * document records, and hands them in a single call to the user application service. It replies
 * with an empty 204 response.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PritavikUsers;
using gardenor.lims.adminpanel.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using static gardenor.lims.adminpanel.Permissions.adminpanelPermissions;
using Volo.Abp.SettingManagement;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.PritavikUser.CreatePritavikUser
{
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty]
        public PritavikUserDto PritavikUser { get; set; }

        [BindProperty]
        public List<PritavikUserDocumentDto> Documents { get; set; }

        [BindProperty]
        public List<IFormFile> DocumentList { get; set; }

        [BindProperty]
        public string AddionalInfo { get; set; }

        protected PritavikUserAppService _PritavikUserAppService;

        public IndexModel(PritavikUserAppService PritavikUserAppService)
        {
            _PritavikUserAppService = PritavikUserAppService;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            // Form binding fills PritavikUser, AddionalInfo and Documents before this handler
            // runs, so the service receives them exactly as they were posted.
            await _PritavikUserAppService.CreatePritavikUserDto(PritavikUser, AddionalInfo, Documents);

            // NoContent gives HTTP 204 with no body, so the page is not rendered again after the
            // post.
            return NoContent();
        }
    }
}
