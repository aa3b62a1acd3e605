using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Title;

public interface ITitleAppService : IApplicationService
{
    Task<Result<TitleDto>> GetAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoList();
}

public class TitleDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
