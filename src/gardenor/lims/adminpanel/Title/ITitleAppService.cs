/*
 * Declares the title service contract and its DTOs: paged list, fetch, create, update and an
 * option list of SelectTwoDto entries. One input DTO serves both writes, and its Name is required
 * and at most 128 characters.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Title;

public interface ITitleAppService : IApplicationService
{
    Task<PagedResultDto<TitleDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<TitleDto>> GetAsync(Guid id);
    Task<Result<TitleDto>> CreateAsync(CreateUpdateTitleDto input);
    Task<Result<TitleDto>> UpdateAsync(Guid id, CreateUpdateTitleDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoList();
}

public class TitleDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateTitleDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
