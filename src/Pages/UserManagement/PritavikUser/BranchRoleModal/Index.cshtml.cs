/*
 * Backs a modal for assigning branch roles to one user. GET binds UserName and PritavikUserId from
 * the request for the page to use, and the AssignUserBranchRoles policy gates access.
 */
using gardenor.lims.adminpanel.PritavikUser;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Title;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Localization;
using System;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.PritavikUser.BranchRoleModal
{
    [Authorize("Adminpanel.PritavikUser.AssignUserBranchRoles")]
    public class IndexModel : adminpanelPageModel
    {
        
        [BindProperty(SupportsGet = true)]
        public string UserName { get; set; }

        [BindProperty(SupportsGet = true)]
        public System.Guid PritavikUserId { get; set; }
        
        public void OnGet()
        {

        }
        
    }

}
