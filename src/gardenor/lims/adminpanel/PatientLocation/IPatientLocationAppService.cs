/*
 * Declares the patient location service contract: paged list, create, update and editable form,
 * each location carrying only a name.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.PatientLocation;

public interface IPatientLocationAppService : IApplicationService
{
    Task<PagedResultDto<PatientLocationDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<PatientLocationDto>> CreateAsync(CreateUpdatePatientLocationDto input);
    Task<Result<PatientLocationDto>> UpdateAsync(Guid id, CreateUpdatePatientLocationDto input);
    /// <summary>
    /// Returns the input form of one location, for prefilling an edit.
    /// </summary>
    Task<Result<CreateUpdatePatientLocationDto>> GetPatientLocationForUpdateAsync(Guid id);
}

public class PatientLocationDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdatePatientLocationDto
{
    /// <summary>
    /// Name is required and limited to 128 characters.
    /// </summary>
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
