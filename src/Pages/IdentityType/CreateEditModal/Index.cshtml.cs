/*
 * Backs the modal for creating or editing an identity type. Id comes from the query string. When
 * Id is set, OnGetAsync replaces the empty IdentityType form object with the update DTO the
 * service returns for that id. When it is not set, the blank DTO is kept for creating.
 */
using gardenor.lims.adminpanel.IdentityType;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Web.Pages;

namespace gardenor.lims.adminpanel.Web.Pages.IdentityType.CreateEditModal
{

    [Authorize(adminpanelPermissions.IdentityType.Default)]
    public class IndexModel : PageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty] 
        public CreateUpdateIdentityTypeDto IdentityType { get; set; } = new CreateUpdateIdentityTypeDto();

        private IIdentityTypeAppService IdentityTypeAppService;

        public IndexModel(IIdentityTypeAppService identityTypeAppService)
        {
            IdentityTypeAppService = identityTypeAppService;
        }

        public async Task OnGetAsync()
        {
            if (Id != default)
            {
                // The loaded DTO replaces the whole bound object, so the form opens with the
                // stored values.
                IdentityType = (await IdentityTypeAppService.GetIdentityTypeForUpdateAsync(Id)).ValueOrDefault;  
            }
        }
    }
}
