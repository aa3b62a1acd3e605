/*
 * Serves one modal for both creating and editing a branch HIS location. An Id of zero means a new
 * location and leaves the DTO empty. Any other Id loads that location of the branch and copies its
 * branch, name and priority into the DTO.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Branch;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace gardenor.lims.adminpanel.Web.Pages.Branch.HISLocations.CreateUpdateHISLocation;

[Authorize(adminpanelPermissions.HISLocation.Default)]
public class IndexModel : adminpanelPageModel
{
    [BindProperty(SupportsGet = true)]
    public long Id { get; set; }
    [BindProperty(SupportsGet = true)]
    public Guid BranchId { get; set; }
    /// <summary>
    /// A public field rather than a bound property, so it carries data to the view only; it starts
    /// empty for the create case.
    /// </summary>
    public CreateUpdateBranchHISLocationsDto HISLocations = new(); 
    private readonly IBranchAppService BranchAppService;

    public IndexModel(IBranchAppService branchAppService)
    {
        BranchAppService = branchAppService;
    }

    public async Task OnGetAsync()
    {
        // Zero is also the default for a long, so a request with no Id is treated as create.
        if (Id != 0)
        {
            var branchHISLocation = (await BranchAppService.GetBranchHISLocationAsync(BranchId, Id)).Value;
            HISLocations = new CreateUpdateBranchHISLocationsDto
            {
                BranchId = branchHISLocation.BranchId,
                HISLocationName = branchHISLocation.HISLocationName,
                Priority = branchHISLocation.Priority
            };
        }
    }
}
