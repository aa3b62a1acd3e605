/*
 * Declares the coverage plan application service's operations and the DTOs they take and return.
 * Lookups return a Result, so a missing plan comes back as a failure rather than as null. Plans
 * are listed per insurance provider. CoveragePlanServiceSheetRow reuses the plan-service fields
 * and adds text columns for an uploaded sheet.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.Common;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.CoveragePlan;

public interface ICoveragePlanAppService : IApplicationService
{
    Task<PagedResultDto<CoveragePlanDto>> GetListAsync(CoveragePlanGetListDto input);
    Task<Result<CoveragePlanDto>> GetAsync(Guid id);
    Task<Result<CoveragePlanDto>> CreateAsync(CreateUpdateCoveragePlanDto input);
    Task<Result<CoveragePlanDto>> UpdateAsync(Guid id, CreateUpdateCoveragePlanDto input);
    Task<List<ChangeLogDto>> GetLogsAsync(Guid id);
    Task<Result<CoveragePlanDto>> GetCoveragePlanByNameAsync(string name);
    /// <summary>
    /// Returns the plans of one insurance provider as id and text pairs for a select list.
    /// </summary>
    Task<Result<List<SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdAsync(Guid insuranceProviderId);
    /// <summary>
    /// Returns the editable fields together with the Id, so a form can post them back to
    /// UpdateAsync.
    /// </summary>
    Task<Result<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id);
    Task UploadAsync(IRemoteStreamContent file);
}

public class CoveragePlanDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid InsuranceProviderId { get; set; }
    public bool LockSynchronization { get; set; }
}

/// <summary>
/// InsuranceProviderId narrows the paged list to the plans of a single provider.
/// </summary>
public class CoveragePlanGetListDto : PagedAndSortedResultRequestDto
{
    public Guid InsuranceProviderId { get; set; }
}

public class CreateUpdateCoveragePlanDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    public Guid InsuranceProviderId { get; set; }
    public Guid CurrencyId { get; set; }
    /// <summary>
    /// Starts as an empty list, so a caller that omits it sends no branches rather than null.
    /// </summary>
    public List<Guid> BranchIds { get; set; } = new();
    /// <summary>
    /// The parent and both complementary links each carry only an optional price list id.
    /// </summary>
    public LinkedCoveragePlanDto ParentCoveragePlan { get; set; }
    public LinkedCoveragePlanDto ComplementaryCoveragePlan { get; set; }
    public LinkedCoveragePlanDto LastComplementaryCoveragePlan { get; set; }
    public Guid? LinkedRequirementsFormId { get; set; }
    public bool LockSynchronization { get; set; }
}

public class UpdateCoveragePlanDto : CreateUpdateCoveragePlanDto
{
    public Guid Id { get; set; }
}

public class LinkedCoveragePlanDto
{
    public Guid? PriceListId { get; set; }
}

/// <summary>A row of the coverage plan upload sheet: the plan, the service by code, and what to set.</summary>
public class CoveragePlanServiceSheetRow : CoveragePlanService.CreateUpdateCoveragePlanServiceDto
{
    /// <summary>
    /// The provider, plan and service are named by text here rather than by id.
    /// </summary>
    public string InsuranceProvider { get; set; }
    public string CoveragePlan { get; set; }
    public string ServiceCode { get; set; }
}
