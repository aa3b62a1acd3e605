using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.InsuranceProvider;

public interface IInsuranceProviderAppService : IApplicationService
{
    Task<Result<InsuranceProviderDto>> GetAsync(Guid id);
    Task<Result<UpdateInsuranceProviderDto>> GetInsuranceProviderForUpdateAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetInsuranceProvidersSelectTwoListAsync();
}

public class InsuranceProviderDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public SelectTwoDto<Guid> LinkedRequirementsForm { get; set; }
}

public class CreateInsuranceProviderDto
{
    public string Name { get; set; }
    public Guid ProviderCategoryId { get; set; }
    public Guid? LinkedRequirementsFormId { get; set; }
}

public class UpdateInsuranceProviderDto : CreateInsuranceProviderDto
{
    public Guid Id { get; set; }
}
