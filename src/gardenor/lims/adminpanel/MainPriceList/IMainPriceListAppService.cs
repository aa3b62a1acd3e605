/*
 * Declares the main price list service and its DTOs. Lists are named entities with only a Name,
 * and a percentage price change is applied by id.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.Common;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.MainPriceList;

public interface IMainPriceListAppService : IApplicationService
{
    Task<PagedResultDto<MainPriceListDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<MainPriceListDto>> GetAsync(Guid id);
    Task<Result<MainPriceListDto>> CreateAsync(CreateUpdateMainPriceListDto input);
    Task<Result<MainPriceListDto>> UpdateAsync(Guid id, CreateUpdateMainPriceListDto input);
    /// <summary>
    /// Takes the list id and a percentage and returns a plain Result with no data.
    /// </summary>
    Task<Result> ApplyPriceChangeAsync(Guid id, decimal percentage);
    Task<List<ChangeLogDto>> GetLogsAsync(Guid id);
    /// <summary>
    /// Looks a list up by its name rather than by id.
    /// </summary>
    Task<Result<MainPriceListDto>> GetMainPriceListByNameAsync(string name);
    Task<Result<List<SelectTwoDto<Guid>>>> GetMainPriceListsSelectTwoListAsync();
}

public class MainPriceListDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateMainPriceListDto
{
    /// <summary>
    /// Required rejects a null or empty Name, and StringLength caps it at 128 characters.
    /// </summary>
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
