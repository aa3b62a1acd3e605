/*
 * Declares the provider category operations and their DTOs: a paged list, create and update that
 * answer with a Result, a select list of id and name pairs, and the editable form of one category.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.ProviderCategory;

public interface IProviderCategoryAppService : IApplicationService
{
    Task<PagedResultDto<ProviderCategoryDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<ProviderCategoryDto>> CreateAsync(CreateUpdateProviderCategoryDto input);
    Task<Result<ProviderCategoryDto>> UpdateAsync(Guid id, CreateUpdateProviderCategoryDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetProviderCategoriesSelectTwoListAsync();
    Task<Result<CreateUpdateProviderCategoryDto>> GetProviderCategoryForUpdateAsync(Guid id);
}

public class ProviderCategoryDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateProviderCategoryDto
{
    /// <summary>
    /// Create and update both reject a missing name or one over 128 characters.
    /// </summary>
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
