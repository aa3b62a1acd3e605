using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.State;

public interface IStateAppService : IApplicationService
{
    Task<Result<StateDto>> GetAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId);
}

public class StateDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid CountryId { get; set; }
}
