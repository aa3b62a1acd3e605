using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Region;

public interface IRegionAppService : IApplicationService
{
    Task<Result<RegionDto>> GetAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetRegionsSelectTwoListByCityIdAsync(Guid cityId);
}

public class RegionDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid CountryId { get; set; }
    public Guid StateId { get; set; }
    public Guid CityId { get; set; }
}
