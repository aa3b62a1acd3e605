using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.City;

public interface ICityAppService : IApplicationService
{
    Task<Result<CityDto>> GetAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid stateId);
}

public class CityDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid StateId { get; set; }
}
