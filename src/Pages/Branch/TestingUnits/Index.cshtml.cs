/*
 * Page model for a branch's testing unit list. It binds BranchId and an optional BranchName from
 * the request so the view can scope the list to one branch and show its name, behind the testing
 * units permission.
 */
using System;
using System.ComponentModel.Design;
using gardenor.lims.adminpanel.Branch.TestingUnit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace gardenor.lims.adminpanel.Web.Pages.Branch.TestingUnits;

[Authorize(adminpanelPermissions.TestingUnits.Default)]
public class IndexModel : adminpanelPageModel
{
    
    [BindProperty(SupportsGet = true)]
    public Guid BranchId  { get; set; }
    
    [BindProperty(SupportsGet = true)]
    public string? BranchName { get; set; }
    public void OnGet() { }
}
