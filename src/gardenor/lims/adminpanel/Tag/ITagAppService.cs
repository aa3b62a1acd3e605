/*
 * Declares the tag service contract and its DTOs: paged list, fetch by id, create and update. One
 * input DTO serves both writes, and its Name is required and at most 128 characters.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Tag;

public interface ITagAppService : IApplicationService
{
    Task<PagedResultDto<TagDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<TagDto>> GetAsync(Guid id);
    Task<Result<TagDto>> CreateAsync(CreateUpdateTagDto input);
    Task<Result<TagDto>> UpdateAsync(Guid id, CreateUpdateTagDto input);
}

public class TagDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateTagDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
