using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Country;

public interface ICountryAppService : IApplicationService
{
    Task<Result<CountryDto>> GetAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList();
}

public class CountryDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
