/*
 * Declares the patient service contract and its DTOs: paged listing, create returning the new id,
 * and a load-then-save pair for editing.
 */
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.Shared;

namespace gardenor.lims.adminpanel.Patient;

public interface IPatientAppService : IApplicationService
{
    Task<Result<Guid>> CreatePatientAsync(CreatePatientDto input);
    Task<Result<UpdatePatientDto>> GetUpdatePatientAsync(Guid id);
    Task<Result> UpdatePatientAsync(Guid id, UpdatePatientDto input);
    Task<PagedResultDto<PatientDto>> GetListAsync(PagedAndSortedResultRequestDto input);
}

/// <summary>
/// The list row: names and contact details only.
/// </summary>
public class PatientDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string SurName { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
}

/// <summary>
/// Fields shared by create and update; the address arrives nested and is stored flattened on the
/// patient.
/// </summary>
public class CreateUpdatePatientDto
{
    public string Name { get; set; }
    public string SurName { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public BloodGroupEnum? BloodGroup { get; set; }
    public Guid? IdentityTypeId { get; set; }
    public string IdentityNumber { get; set; }
    public Guid? NationalityId { get; set; }
    public Guid? TitleId { get; set; }
    public Guid? UserPhoto { get; set; }
    public Guid? SignatureImage { get; set; }
    /// <summary>
    /// Saved apart from the patient, keyed by the patient's id.
    /// </summary>
    public List<AdditionalInfoDtoForValueObject> AdditionalInfo { get; set; } = new();
    public CreateUpdateAddressDto Address { get; set; }
}

public class CreatePatientDto : CreateUpdatePatientDto
{
}

public class UpdatePatientDto : CreateUpdatePatientDto
{
    /// <summary>
    /// UpdatePatientAsync locates the patient by its own id argument, not by this field.
    /// </summary>
    public Guid Id { get; set; }
}
