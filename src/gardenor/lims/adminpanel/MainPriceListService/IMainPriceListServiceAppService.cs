using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.MainPriceListService;

public interface IMainPriceListServiceAppService : IApplicationService
{
    Task<Result<MainPriceListServiceDto>> GetAsync(Guid id);
    Task UploadAsync(IRemoteStreamContent file);
}

public class MainPriceListServiceDto : EntityDto<Guid>
{
    public Guid MainPriceListId { get; set; }
    public Guid ServiceId { get; set; }
    public string ServiceName { get; set; }
    public decimal Price { get; set; }
}
