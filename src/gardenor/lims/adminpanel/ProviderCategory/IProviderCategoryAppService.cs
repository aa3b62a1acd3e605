using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.ProviderCategory;

public interface IProviderCategoryAppService : IApplicationService
{
    Task<Result<List<SelectTwoDto<Guid>>>> GetProviderCategoriesSelectTwoListAsync();
    Task<Result<CreateUpdateProviderCategoryDto>> GetProviderCategoryForUpdateAsync(Guid id);
}

public class CreateUpdateProviderCategoryDto
{
    public string Name { get; set; }
}
