/*
 * Contract of the additional-value type service, and the shape of one type: a validation pattern
 * plus a separate obligatoriness for each kind of entity.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.AdditionalInfoType;

public interface IAdditionalInfoTypeAppService : IApplicationService
{
    /// <summary>
    /// Paging and sorting come from the request. Unlike the other reads, this one is not wrapped in
    /// Result.
    /// </summary>
    Task<PagedResultDto<AdditionalInfoTypeDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<AdditionalInfoTypeDto>> GetAsync(Guid id);
    Task<Result<AdditionalInfoTypeDto>> CreateAsync(CreateUpdateAdditionalInfoTypeDto input);
    Task<Result<AdditionalInfoTypeDto>> UpdateAsync(Guid id, CreateUpdateAdditionalInfoTypeDto input);
    /// <summary>
    /// Both lists hold only the types that apply to entityType, sorted by name.
    /// </summary>
    Task<Result<List<AdditionalInfoTypeDto>>> GetAdditionalInfoTypesListAsync(string entityType);
    Task<Result<List<SelectTwoDto<Guid>>>> GetAdditionalInfoTypesSelectTwoListAsync(string entityType);
}

public class AdditionalInfoTypeDto : EntityDto<Guid>
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    /// <summary>
    /// Handed to clients with each stored value through AdditionalInfoDto.
    /// </summary>
    public string ValidationRegex { get; set; }
    /// <summary>
    /// One setting per entity kind; AdditionalInfoDto receives the one matching a value's entity
    /// type.
    /// </summary>
    public ObligatorinessEnum UserObligatoriness { get; set; }
    public ObligatorinessEnum PatientObligatoriness { get; set; }
    public ObligatorinessEnum DoctorObligatoriness { get; set; }
    public ObligatorinessEnum PhlebotomistObligatoriness { get; set; }
    public ObligatorinessEnum BranchObligatoriness { get; set; }
    public ObligatorinessEnum RegistrationObligatoriness { get; set; }
    public ObligatorinessEnum InsuranceProviderObligatoriness { get; set; }
}

/// <summary>What the create and edit modals send: the type's fields without its id.</summary>
public class CreateUpdateAdditionalInfoTypeDto : AdditionalInfoTypeDto
{
}
