using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Nationality;

public interface INationalityAppService : IApplicationService
{
    Task<Result<List<SelectTwoDto<Guid>>>> GetNationalitiesSelectTwoListAsync();
    Task<Result<CreateUpdateNationalityDto>> GetNationalityForUpdateAsync(Guid id);
}

public class CreateUpdateNationalityDto
{
    public string Name { get; set; }
}
