/*
 * Contract of the country service and the shapes for listing, reading and saving a country, which
 * has only a name.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Country;

public interface ICountryAppService : IApplicationService
{
    Task<PagedResultDto<CountryDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<CountryDto>> GetAsync(Guid id);
    Task<Result<CountryDto>> CreateAsync(CreateUpdateCountryDto input);
    Task<Result<CountryDto>> UpdateAsync(Guid id, CreateUpdateCountryDto input);
    /// <summary>
    /// Every country, unpaged, for pickers.
    /// </summary>
    Task<Result<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList();
}

public class CountryDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateCountryDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
