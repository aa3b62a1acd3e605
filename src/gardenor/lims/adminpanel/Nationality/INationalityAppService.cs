/*
 * Declares the nationality service contract: a paged list, create and update returning the saved
 * DTO, a select list, and the editable form of one record.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Nationality;

public interface INationalityAppService : IApplicationService
{
    Task<PagedResultDto<NationalityDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<NationalityDto>> CreateAsync(CreateUpdateNationalityDto input);
    Task<Result<NationalityDto>> UpdateAsync(Guid id, CreateUpdateNationalityDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetNationalitiesSelectTwoListAsync();
    Task<Result<CreateUpdateNationalityDto>> GetNationalityForUpdateAsync(Guid id);
}

public class NationalityDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateNationalityDto
{
    /// <summary>
    /// Name is required and limited to 128 characters.
    /// </summary>
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
