using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Branch.TestingUnit;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Branch;

public interface IBranchAppService : IApplicationService
{
    Task<Result<BranchDto>> GetAsync(Guid id);
    Task<Result<PagedResultDto<BranchDto>>> GetListAsync(BranchGetListDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetBranchInsuranceProvidersSelectTwoListAsync(Guid branchId);
    Task<Result<List<SelectTwoDto<Guid>>>> GetBranchCoveragePlansSelectTwoListByProviderIdAsync(Guid branchId, Guid insuranceProviderId);
    Task<Result<BranchHISLocationDto>> GetBranchHISLocationAsync(Guid branchId, long id);
    Task<Result<BranchTestingUnitDto>> GetBranchTestingUnitAsync(Guid branchId, long id);
    Task<Result<List<BranchUserDto>>> GetBranchUsersAsync(Guid branchId);
}

public class BranchGetListDto : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}

public class BranchDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public bool LinkToAllPricePlans { get; set; }
    public BranchInsuranceProviderDto InsuranceProvider { get; set; }
    public BranchCoveragePlanDto CoveragePlan { get; set; }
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
    public int Priority { get; set; }
}

public class CreateUpdateBranchHISLocationsDto
{
    public Guid BranchId { get; set; }
    public string HISLocationName { get; set; }
    public int Priority { get; set; }
}

public class BranchUserDto
{
    public Guid UserId { get; set; }
    public string UserName { get; set; }
}
