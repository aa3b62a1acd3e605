/*
 * Contract of the branch service and the shapes it exchanges for branches, plan links, HIS
 * locations, testing units and users.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Branch.TestingUnit;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Branch;

public interface IBranchAppService : IApplicationService
{
    /// <summary>
    /// Provided by the shared named-entity base that BranchAppService extends.
    /// </summary>
    Task<Result<BranchDto>> GetAsync(Guid id);
    Task<Result<PagedResultDto<BranchDto>>> GetListAsync(BranchGetListDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetBranchInsuranceProvidersSelectTwoListAsync(Guid branchId);
    Task<Result<List<SelectTwoDto<Guid>>>> GetBranchCoveragePlansSelectTwoListByProviderIdAsync(Guid branchId, Guid insuranceProviderId);
    Task<Result<BranchHISLocationDto>> GetBranchHISLocationAsync(Guid branchId, long id);
    Task<Result<BranchTestingUnitDto>> GetBranchTestingUnitAsync(Guid branchId, long id);
    Task<Result<List<BranchUserDto>>> GetBranchUsersAsync(Guid branchId);
    Task<Result<BranchDto>> CreateAsync(CreateUpdateBranchDto input);
    Task<Result<BranchDto>> UpdateAsync(Guid id, CreateUpdateBranchDto input);
    Task<Result<List<BranchProviderPlanDto>>> GetBranchProviderPlansAsync(Guid branchId, Guid insuranceProviderId);
    Task<Result> LinkCoveragePlansAsync(Guid branchId, LinkBranchCoveragePlansDto input);
    Task<Result<List<BranchHISLocationDto>>> GetBranchHISLocationsAsync(Guid branchId);
    Task<Result<BranchHISLocationDto>> SaveBranchHISLocationAsync(long id, CreateUpdateBranchHISLocationsDto input);
    Task<Result<List<BranchTestingUnitDto>>> GetBranchTestingUnitsAsync(Guid branchId);
    Task<Result<BranchTestingUnitDto>> SaveBranchTestingUnitAsync(Guid branchId, long id, CreateUpdateBranchTestingUnitDto input);
}

public class BranchGetListDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Trimmed, then matched case-insensitively against the branch name; a blank filter lists every
    /// branch.
    /// </summary>
    public string Filter { get; set; }
}

public class BranchDto : EntityDto<Guid>
{
    public string Name { get; set; }
    /// <summary>
    /// When set, the branch counts as linked to every coverage plan, whatever the plans' own branch
    /// lists say.
    /// </summary>
    public bool LinkToAllPricePlans { get; set; }
    /// <summary>
    /// The branch's default provider; it is offered in the branch's provider picker even without a
    /// linked plan.
    /// </summary>
    public BranchInsuranceProviderDto InsuranceProvider { get; set; }
    public BranchCoveragePlanDto CoveragePlan { get; set; }
}

public class CreateUpdateBranchDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    public Guid? InsuranceProviderId { get; set; }
    public Guid? CoveragePlanId { get; set; }
}

/// <summary>One of a provider's plans, and whether the branch is linked to it.</summary>
public class BranchProviderPlanDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// True only when the plan's own branch list holds the branch.
    /// </summary>
    public bool Linked { get; set; }
}

/// <summary>The branch's link-to-all flag and, for one provider, the plans to link (the others of that provider are unlinked).</summary>
public class LinkBranchCoveragePlansDto
{
    public bool LinkToAllPricePlans { get; set; }
    public Guid? InsuranceProviderId { get; set; }
    /// <summary>
    /// Starts empty, so omitting it unlinks the branch from every plan of the provider.
    /// </summary>
    public List<Guid> CoveragePlanIds { get; set; } = new();
}

public class BranchInsuranceProviderDto
{
    public Guid InsuranceProviderId { get; set; }
}

public class BranchCoveragePlanDto
{
    public Guid CoveragePlanId { get; set; }
}

public class BranchHISLocationDto
{
    public long Id { get; set; }
    public Guid BranchId { get; set; }
    public string HISLocationName { get; set; }
    /// <summary>
    /// Locations are listed by this value, lowest first.
    /// </summary>
    public int Priority { get; set; }
}

public class CreateUpdateBranchHISLocationsDto
{
    /// <summary>
    /// Applied only when a location is created; an edit keeps the location's existing branch.
    /// </summary>
    public Guid BranchId { get; set; }
    [Required]
    [StringLength(128)]
    public string HISLocationName { get; set; }
    public int Priority { get; set; }
}

public class BranchUserDto
{
    /// <summary>
    /// Parsed from the identity user's string id.
    /// </summary>
    public Guid UserId { get; set; }
    public string UserName { get; set; }
}
