/*
 * Manages branches and what hangs off them: their coverage plans and insurance providers, HIS
 * locations, testing units and users. A plan link lives on the plan, as a list of branch ids. A
 * branch's LinkToAllPricePlans flag links it to every plan at once. LinkedPlans combines both into
 * one query that the provider and plan pickers build on. The class attribute only asks for a
 * signed-in user, so any such user can call the methods that carry no permission of their own.
 */
using AbpExt.BranchAuthority;
using gardenor.lims.adminpanel.Branch.TestingUnit;
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.Branch;

[Authorize]
public class BranchAppService : NamedEntityAppService<Branch, BranchDto, CreateUpdateBranchDto>, IBranchAppService
{
    /// <summary>
    /// Supplies the ids of users who hold a role at a branch.
    /// </summary>
    private readonly IUserBranchRoleAppService branchRoles;
    private readonly UserManager<IdentityUser> users;

    public BranchAppService(adminpanelDbContext db, IUserBranchRoleAppService branchRoles, UserManager<IdentityUser> users) : base(db, "Branch:NotFound")
    {
        this.branchRoles = branchRoles;
        this.users = users;
    }

    /// <summary>The branches whose name holds the filter; other pages ask for up to 1000.</summary>
    [Authorize(adminpanelPermissions.Branch.Default)]
    public async Task<Result<PagedResultDto<BranchDto>>> GetListAsync(BranchGetListDto input)
    {
        // All branches are loaded and filtered in memory. For example, a filter of " north " is
        // trimmed to "north" and matches "North Lab" regardless of case.
        var branches = (await Db.Branches.AsNoTracking().ToListAsync())
            .Where(x => string.IsNullOrWhiteSpace(input.Filter) || x.Name.Contains(input.Filter.Trim(), StringComparison.OrdinalIgnoreCase))
            .Select(ObjectMapper.Map<Branch, BranchDto>);
        // Sorting and paging run on the mapped DTOs, with Name passed as the fallback sort.
        return branches.AsQueryable().PagedAndSorted(input, nameof(BranchDto.Name));
    }

    [Authorize(adminpanelPermissions.Branch.Create)]
    public override Task<Result<BranchDto>> CreateAsync(CreateUpdateBranchDto input) => base.CreateAsync(input);

    [Authorize(adminpanelPermissions.Branch.Update)]
    public override Task<Result<BranchDto>> UpdateAsync(Guid id, CreateUpdateBranchDto input) => base.UpdateAsync(id, input);

    /// <summary>The plans linked to the branch: all of them when it is linked to every plan.</summary>
    private IQueryable<CoveragePlan.CoveragePlan> LinkedPlans(Guid branchId)
        => Db.CoveragePlans.Where(p => p.BranchIds.Contains(branchId) || Db.Branches.Any(b => b.Id == branchId && b.LinkToAllPricePlans));

    /// <summary>The providers of the plans linked to the branch, and the branch's own default provider.</summary>
    public async Task<Result<List<SelectTwoDto<Guid>>>> GetBranchInsuranceProvidersSelectTwoListAsync(Guid branchId)
        => await Db.InsuranceProviders.Where(x => LinkedPlans(branchId).Any(p => p.InsuranceProviderId == x.Id) || Db.Branches.Any(b => b.Id == branchId && b.InsuranceProviderId == x.Id))
            .OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();

    /// <summary>
    /// Narrows LinkedPlans to one provider, so under the link-to-all flag every plan of that
    /// provider is offered.
    /// </summary>
    public async Task<Result<List<SelectTwoDto<Guid>>>> GetBranchCoveragePlansSelectTwoListByProviderIdAsync(Guid branchId, Guid insuranceProviderId)
        => await LinkedPlans(branchId).Where(x => x.InsuranceProviderId == insuranceProviderId)
            .OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();

    /// <summary>
    /// Lists every plan of the provider, linked or not. Linked reflects only the plan's own branch
    /// list, so it stays false for a branch that relies on the link-to-all flag.
    /// </summary>
    [Authorize(adminpanelPermissions.Branch.LinkToPricePlans)]
    public async Task<Result<List<BranchProviderPlanDto>>> GetBranchProviderPlansAsync(Guid branchId, Guid insuranceProviderId)
        => await Db.CoveragePlans.Where(x => x.InsuranceProviderId == insuranceProviderId).OrderBy(x => x.Name)
            .Select(x => new BranchProviderPlanDto { Id = x.Id, Name = x.Name, Linked = x.BranchIds.Contains(branchId) }).ToListAsync();

    [Authorize(adminpanelPermissions.Branch.LinkToPricePlans)]
    public async Task<Result> LinkCoveragePlansAsync(Guid branchId, LinkBranchCoveragePlansDto input)
    {
        var branch = await Db.Branches.FindAsync(branchId);
        if (branch == null)
        {
            return Result.Fail(L["Branch:NotFound"]);
        }
        branch.LinkToAllPricePlans = input.LinkToAllPricePlans;
        // Only this provider's plans are touched. The flag and the links are written together in
        // the one SaveChangesAsync below.
        foreach (var plan in await Db.CoveragePlans.Where(x => x.InsuranceProviderId == input.InsuranceProviderId).ToListAsync())
        {
            var linked = input.CoveragePlanIds.Contains(plan.Id);
            // The branch is first removed and then added back if chosen, so it never appears
            // twice. For example, with BranchIds [A, B] and this branch B, choosing the plan gives
            // [A, B] and leaving it out gives [A]. An empty CoveragePlanIds unlinks the branch
            // from all of the provider's plans.
            plan.BranchIds = plan.BranchIds.Where(x => x != branchId).Concat(linked ? [branchId] : Array.Empty<Guid>()).ToList();
        }
        await Db.SaveChangesAsync();
        return Result.Ok();
    }

    /// <summary>
    /// Ordered by Priority, lowest first.
    /// </summary>
    [Authorize(adminpanelPermissions.HISLocation.Default)]
    public async Task<Result<List<BranchHISLocationDto>>> GetBranchHISLocationsAsync(Guid branchId)
        => await Db.BranchHISLocations.Where(x => x.BranchId == branchId).OrderBy(x => x.Priority)
            .Select(x => new BranchHISLocationDto { Id = x.Id, BranchId = x.BranchId, HISLocationName = x.HISLocationName, Priority = x.Priority }).ToListAsync();

    /// <summary>
    /// Rereads the branch's whole list and picks the id from it, so a location that belongs to
    /// another branch counts as not found.
    /// </summary>
    [Authorize(adminpanelPermissions.HISLocation.Default)]
    public async Task<Result<BranchHISLocationDto>> GetBranchHISLocationAsync(Guid branchId, long id)
        => (await GetBranchHISLocationsAsync(branchId)).Value.FirstOrDefault(x => x.Id == id) is { } location ? location : Result.Fail(L["Branch:HISLocationNotFound"]);

    /// <summary>Creates the HIS location when the id is 0, else edits it.</summary>
    [Authorize(adminpanelPermissions.HISLocation.Default)]
    public async Task<Result<BranchHISLocationDto>> SaveBranchHISLocationAsync(long id, CreateUpdateBranchHISLocationsDto input)
    {
        // Id 0 adds a new location under input.BranchId. Any other id is looked up, and the
        // location keeps its branch, because input.BranchId is not applied to it.
        var location = id == 0 ? Db.BranchHISLocations.Add(new BranchHISLocation { BranchId = input.BranchId }).Entity : await Db.BranchHISLocations.FindAsync(id);
        if (location == null)
        {
            return Result.Fail(L["Branch:HISLocationNotFound"]);
        }
        location.HISLocationName = input.HISLocationName;
        location.Priority = input.Priority;
        await Db.SaveChangesAsync();
        // Read back after saving, when location.Id holds the stored key, so create and edit return
        // the same shape as a plain get.
        return await GetBranchHISLocationAsync(location.BranchId, location.Id);
    }

    [Authorize(adminpanelPermissions.TestingUnits.Default)]
    public async Task<Result<List<BranchTestingUnitDto>>> GetBranchTestingUnitsAsync(Guid branchId)
        => (await Db.BranchTestingUnits.Where(x => x.BranchId == branchId).OrderBy(x => x.Name).ToListAsync())
            .Select(x => new BranchTestingUnitDto
            {
                Id = x.Id, Name = x.Name,
                Users = x.Users.Select(u => new BranchTestingUnitUserDto { TestingUnitUserId = u.UserId, TestingUnitUserName = u.UserName }).ToList()
            }).ToList();

    [Authorize(adminpanelPermissions.TestingUnits.Default)]
    public async Task<Result<BranchTestingUnitDto>> GetBranchTestingUnitAsync(Guid branchId, long id)
        => (await GetBranchTestingUnitsAsync(branchId)).Value.FirstOrDefault(x => x.Id == id) is { } unit ? unit : Result.Fail(L["Branch:TestingUnitNotFound"]);

    /// <summary>Creates the testing unit when the id is 0, else edits it; its users are those given.</summary>
    [Authorize(adminpanelPermissions.TestingUnits.Default)]
    public async Task<Result<BranchTestingUnitDto>> SaveBranchTestingUnitAsync(Guid branchId, long id, CreateUpdateBranchTestingUnitDto input)
    {
        var unit = id == 0 ? Db.BranchTestingUnits.Add(new BranchTestingUnit { BranchId = branchId }).Entity : await Db.BranchTestingUnits.FindAsync(id);
        if (unit == null)
        {
            return Result.Fail(L["Branch:TestingUnitNotFound"]);
        }
        unit.Name = input.Name;
        // The unit's users are replaced by the given list, not merged.
        unit.Users = input.Users;
        await Db.SaveChangesAsync();
        // The reread looks among branchId's units, so it finds the unit only when it belongs to
        // that branch.
        return await GetBranchTestingUnitAsync(branchId, unit.Id);
    }

    /// <summary>The lab users holding a role at the branch.</summary>
    public async Task<Result<List<BranchUserDto>>> GetBranchUsersAsync(Guid branchId)
    {
        // Three steps narrow and name the users: the role holders at the branch, then those of
        // them with a PritavikUsers row, then their identity names.
        var ids = await branchRoles.GetBranchUserIdsAsync(branchId);
        var labUsers = await Db.PritavikUsers.Where(x => ids.Contains(x.UserId)).Select(x => x.UserId).ToListAsync();
        // Identity ids are strings, so the lab user ids are compared in their ToString form. Each
        // matched Id therefore parses back to a Guid, and users with no identity record drop out.
        var names = await users.Users.Where(x => labUsers.Select(id => id.ToString()).Contains(x.Id)).ToDictionaryAsync(x => Guid.Parse(x.Id), x => x.UserName);
        return names.OrderBy(x => x.Value).Select(x => new BranchUserDto { UserId = x.Key, UserName = x.Value }).ToList();
    }
}
