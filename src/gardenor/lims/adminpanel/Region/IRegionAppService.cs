/*
 * Declares the region operations and DTOs; regions sit under a city, so listing is filtered by
 * CityId and the select list is fetched per city.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Region;

public interface IRegionAppService : IApplicationService
{
    Task<PagedResultDto<RegionDto>> GetListAsync(RegionGetListDto input);
    Task<Result<RegionDto>> GetAsync(Guid id);
    Task<Result<RegionDto>> CreateAsync(CreateUpdateRegionDto input);
    Task<Result<RegionDto>> UpdateAsync(Guid id, CreateUpdateRegionDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetRegionsSelectTwoListByCityIdAsync(Guid cityId);
}

public class RegionGetListDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Only regions of this city are listed.
    /// </summary>
    public Guid CityId { get; set; }
}

/// <summary>A region with the city, state and country it lies in.</summary>
public class RegionDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid CountryId { get; set; }
    public Guid StateId { get; set; }
    public Guid CityId { get; set; }
}

public class CreateUpdateRegionDto
{
    /// <summary>
    /// Used when creating; an update keeps the region's existing city.
    /// </summary>
    public Guid CityId { get; set; }

    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
