/*
 * Serves one modal for both creating and editing a branch testing unit. OnGetAsync first lists the
 * branch's users as options. For a non-zero Id it then loads the unit, copies its name and users
 * into the DTO, and rebuilds the options with the unit's users selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Branch;
using gardenor.lims.adminpanel.Branch.TestingUnit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;

namespace gardenor.lims.adminpanel.Web.Pages.Branch.TestingUnits.CreateUpdate;

[Authorize(adminpanelPermissions.TestingUnits.Default)]
public class IndexModel : adminpanelPageModel
{

    [BindProperty(SupportsGet = true)]
    public long Id { get; set; }

    [BindProperty(SupportsGet = true)]
    public Guid BranchId { get; set; }

    public CreateUpdateBranchTestingUnitDto TestingUnit { get; set; } = new CreateUpdateBranchTestingUnitDto();
    public List<SelectListItem> BranchAllowedUsersSelectList { get; set; } = new ();

    private readonly IBranchAppService BranchAppService;

    public IndexModel(IBranchAppService branchAppService)
    {
        BranchAppService = branchAppService;
    }

    public async Task OnGetAsync()
    {
        // Every user of the branch becomes an option whose value is the user Id, with none
        // selected; for a new unit the list stays like this.
        var usersList = (await BranchAppService.GetBranchUsersAsync(BranchId)).ValueOrDefault;
        BranchAllowedUsersSelectList = usersList.Select(x => new SelectListItem(x.UserName, x.UserId.ToString())).ToList();

        // An Id of zero, which is also the default when none is passed, keeps the empty DTO for
        // create.
        if (Id != 0)
        {
            var testingUnit = (await BranchAppService.GetBranchTestingUnitAsync(BranchId, Id)).ValueOrDefault;
            TestingUnit = new CreateUpdateBranchTestingUnitDto
            {
                Name = testingUnit.Name,
                Users = testingUnit.Users.Select(x => new CreateUpdateBranchTestingUnitUserDto()
                {
                    UserId = x.TestingUnitUserId,
                    UserName = x.TestingUnitUserName,
                }).ToList(),
            };

            // The list is rebuilt, not patched, so an option is selected exactly when its user Id
            // appears among the unit's users. For example, with branch users A, B and C and unit
            // users B and C, two of the three options are selected.
            BranchAllowedUsersSelectList = usersList.Select(x => new SelectListItem(x.UserName, x.UserId.ToString())
            {
                Selected = TestingUnit.Users.Any(u => u.UserId == x.UserId)
            }).ToList();
        }
    }
}
