using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.ReferringFacility;

public interface IReferringFacilityAppService : IApplicationService
{
    Task<Result<ReferringFacilityDto>> GetAsync(Guid id);
}

public class ReferringFacilityDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
