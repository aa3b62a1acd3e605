using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.CoveragePlanService;

public interface ICoveragePlanServiceAppService : IApplicationService
{
    Task<Result<CoveragePlanServiceDto>> GetAsync(Guid id);
}

public class CoveragePlanServiceDto : CreateUpdateCoveragePlanServiceDto
{
    public Guid Id { get; set; }
    public string ServiceName { get; set; }
    public Guid? MainPriceListId { get; set; }
}

public class CreateUpdateCoveragePlanServiceDto
{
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
