/*
 * Prepares the user management page with a list of all roles for selection. OnGetAsync fetches
 * every role from the identity role service and maps each one to an option. OnPostAsync reads no
 * input and just renders the page again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp.Identity;
using Volo.Abp.Identity.Web.Pages.Identity;

namespace gardenor.lims.adminpanel.Web.Pages.Identity.Users
{
    [Authorize(IdentityPermissions.Users.Default)]
    public class IndexModel : IdentityPageModel
    {
        private readonly IIdentityRoleAppService RoleAppService;
        public ICollection<SelectListItem> RolesList { get; set; }

        public IndexModel(IIdentityRoleAppService roleAppService)
        {
            RoleAppService = roleAppService;
        }

        public virtual async Task<IActionResult> OnGetAsync()
        {
            var roles = await RoleAppService.GetAllListAsync();

            // Role ids become the option values, so a submitted choice carries the id, while the
            // role name is the text the user sees.
            RolesList = roles.Items.Select(x => new SelectListItem()
            {
                Value = x.Id.ToString(),
                Text = x.Name
            }).ToList();

            return Page();
        }

        public virtual Task<IActionResult> OnPostAsync()
        {
            return Task.FromResult<IActionResult>(Page());
        }
    }
}
