/*
 * Declares the insurance provider service and its DTOs. The read DTO carries display names, while
 * the input DTO carries ids and additional info.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Common;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.InsuranceProvider;

public interface IInsuranceProviderAppService : IApplicationService
{
    Task<PagedResultDto<InsuranceProviderDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<InsuranceProviderDto>> GetAsync(Guid id);
    Task<Result<InsuranceProviderDto>> CreateAsync(CreateInsuranceProviderDto input);
    /// <summary>
    /// Update takes the create DTO and gets the id separately.
    /// </summary>
    Task<Result<InsuranceProviderDto>> UpdateAsync(Guid id, CreateInsuranceProviderDto input);
    Task<List<ChangeLogDto>> GetLogsAsync(Guid id);
    /// <summary>
    /// Returns the input fields plus the Id for an edit form.
    /// </summary>
    Task<Result<UpdateInsuranceProviderDto>> GetInsuranceProviderForUpdateAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetInsuranceProvidersSelectTwoListAsync();
}

public class InsuranceProviderDto : EntityDto<Guid>
{
    public string Name { get; set; }
    /// <summary>
    /// Null when no requirements form is linked, or when the linked one is not in the questionnaire
    /// list.
    /// </summary>
    public SelectTwoDto<Guid> LinkedRequirementsForm { get; set; }
    /// <summary>
    /// Null when the category cannot be found.
    /// </summary>
    public string ProviderCategoryName { get; set; }
}

public class CreateInsuranceProviderDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    public Guid ProviderCategoryId { get; set; }
    public Guid? LinkedRequirementsFormId { get; set; }
    /// <summary>
    /// The values sent here are saved as the provider's additional info on every create and update.
    /// </summary>
    public List<AdditionalInfoDtoForValueObject> AdditionalInfo { get; set; } = new();
}

public class UpdateInsuranceProviderDto : CreateInsuranceProviderDto
{
    public Guid Id { get; set; }
}
