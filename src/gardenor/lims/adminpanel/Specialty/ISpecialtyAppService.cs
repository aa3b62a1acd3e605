/*
 * Declares the specialty operations and DTOs: a paged list, lookup, create and update that answer
 * with a Result, and a select list of id and name pairs; names are required and capped at 128
 * characters.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Specialty;

public interface ISpecialtyAppService : IApplicationService
{
    Task<PagedResultDto<SpecialtyDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<SpecialtyDto>> GetAsync(Guid id);
    Task<Result<SpecialtyDto>> CreateAsync(CreateUpdateSpecialtyDto input);
    Task<Result<SpecialtyDto>> UpdateAsync(Guid id, CreateUpdateSpecialtyDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetSpecialtiesSelectTwoListAsync();
}

public class SpecialtyDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateSpecialtyDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
