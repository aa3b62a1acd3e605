/*
 * Prepares the role and branch dropdowns for this user page. It has no POST handler, so the lists
 * are only built on GET.
 */
using gardenor.lims.adminpanel;
using gardenor.lims.adminpanel.Branch;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Identity;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.PritavikUser
{
    [Authorize("Adminpanel.PritavikUser")]

    public class IndexModel : adminpanelPageModel
    {
        public List<SelectListItem> RoleSelectList { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> BranchSelectList { get; set; } = new List<SelectListItem>();

        private readonly IIdentityRoleAppService RoleAppService;
        private readonly IBranchAppService BranchAppService;
		public IndexModel(IIdentityRoleAppService roleAppService, IBranchAppService branchAppService)
		{
            RoleAppService = roleAppService;
            BranchAppService= branchAppService;
        }

        public async Task OnGetAsync()
        {
            var result = await RoleAppService.GetAllListAsync();
            var roles = result.Items;
            // Roles use their name as both label and value, so the form submits role names rather
            // than ids.
            RoleSelectList = roles.Select(r => new SelectListItem(text: r.Name, value: r.Name)).ToList();

            // Branches are fetched as a single page capped at 1000 items; any beyond that are not
            // offered.
            var branchResult = await BranchAppService.GetListAsync(new BranchGetListDto()
            {
                MaxResultCount = 1000,
            });

            var branches = branchResult.ValueOrDefault.Items;

            // Branch options carry the Id as value and Name as label.
            BranchSelectList = branches.Select(b => new SelectListItem(text: b.Name, value: b.Id.ToString())).ToList();
        }

      
    }
}
