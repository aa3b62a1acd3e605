using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Phlebotomist;

public interface IPhlebotomistAppService : IApplicationService
{
    Task<Result<List<Guid>>> GetPhlebotomistUserIdListAsync();
}
