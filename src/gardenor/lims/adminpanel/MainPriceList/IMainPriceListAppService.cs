using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.MainPriceList;

public interface IMainPriceListAppService : IApplicationService
{
    Task<Result<MainPriceListDto>> GetAsync(Guid id);
    Task<Result<MainPriceListDto>> GetMainPriceListByNameAsync(string name);
    Task<Result<List<SelectTwoDto<Guid>>>> GetMainPriceListsSelectTwoListAsync();
}

public class MainPriceListDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
