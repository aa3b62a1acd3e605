/*
 * Declares the operations for a coverage plan's service rows and their DTOs. The create/update DTO
 * holds the price, percentage and flag fields, and the read DTO adds what only the server sets.
 */
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.CoveragePlanService;

public interface ICoveragePlanServiceAppService : IApplicationService
{
    Task<PagedResultDto<CoveragePlanServiceDto>> GetListAsync(CoveragePlanServiceGetListDto input);
    Task<Result<CoveragePlanServiceDto>> GetAsync(Guid id);
    /// <summary>
    /// The plan is given separately because the input DTO has no plan id.
    /// </summary>
    Task<Result<CoveragePlanServiceDto>> CreateAsync(Guid coveragePlanId, CreateUpdateCoveragePlanServiceDto input);
    Task<Result<CoveragePlanServiceDto>> UpdateAsync(Guid id, CreateUpdateCoveragePlanServiceDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetServicesNotInPlanAsync(Guid coveragePlanId);
}

/// <summary>
/// Id, ServiceName and MainPriceListId are filled from storage and are never taken from a caller.
/// </summary>
public class CoveragePlanServiceDto : CreateUpdateCoveragePlanServiceDto
{
    public Guid Id { get; set; }
    public string ServiceName { get; set; }
    /// <summary>
    /// When this is set, UpdateAsync keeps the stored ServicePrice and ignores the one sent.
    /// </summary>
    public Guid? MainPriceListId { get; set; }
}

public class CreateUpdateCoveragePlanServiceDto
{
    /// <summary>
    /// Used only on create; on update it is overwritten with the row's stored service.
    /// </summary>
    public Guid ServiceId { get; set; }
    public decimal ServicePrice { get; set; }
    public decimal InsuranceCoveragePrice { get; set; }
    public decimal PatientPrice { get; set; }
    public decimal PatientPercentage { get; set; }
    public decimal InsuranceCoveragePercentage { get; set; }
    public bool Refundable { get; set; }
    public decimal RefundablePercentage { get; set; }
    public bool Taxable { get; set; }
    public bool PreAuthorization { get; set; }
    public bool Discountable { get; set; }
}

public class CoveragePlanServiceGetListDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Restricts the paged list to the rows of one plan.
    /// </summary>
    public Guid CoveragePlanId { get; set; }
}
