using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.RefundReason;

public interface IRefundReasonAppService : IApplicationService
{
    Task<RefundReasonDto> GetAsync(Guid id);
}

public class RefundReasonDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
