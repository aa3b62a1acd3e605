using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.IdentityType;

public interface IIdentityTypeAppService : IApplicationService
{
    Task<Result<List<SelectTwoDto<Guid>>>> GetIdentityTypesSelectTwoListAsync();
    Task<Result<CreateUpdateIdentityTypeDto>> GetIdentityTypeForUpdateAsync(Guid id);
}

public class CreateUpdateIdentityTypeDto
{
    public string Name { get; set; }
}
