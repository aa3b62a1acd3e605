/*
 * Lists the HIS locations of one branch; BranchId and an optional BranchName bind from the request
 * for the view to use.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.Branch.HISLocations;

[Authorize( adminpanelPermissions.HISLocation.Default )]
public class IndexModel : adminpanelPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid BranchId { get; set; }
    [BindProperty(SupportsGet = true)]
    public string? BranchName { get; set; }
    public void OnGet() {}
}
