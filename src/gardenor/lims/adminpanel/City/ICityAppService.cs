/*
 * Contract of the city service and the shapes it lists and saves; each city carries its state id.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.City;

public interface ICityAppService : IApplicationService
{
    Task<PagedResultDto<CityDto>> GetListAsync(CityGetListDto input);
    Task<Result<CityDto>> GetAsync(Guid id);
    Task<Result<CityDto>> CreateAsync(CreateUpdateCityDto input);
    Task<Result<CityDto>> UpdateAsync(Guid id, CreateUpdateCityDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid stateId);
}

public class CityGetListDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Every list request is narrowed to this state's cities.
    /// </summary>
    public Guid StateId { get; set; }
}

public class CityDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid StateId { get; set; }
}

public class CreateUpdateCityDto
{
    /// <summary>
    /// Create checks that this state exists before saving.
    /// </summary>
    public Guid StateId { get; set; }

    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
