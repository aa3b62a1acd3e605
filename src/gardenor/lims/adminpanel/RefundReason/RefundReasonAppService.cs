using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using Volo.Abp;

namespace gardenor.lims.adminpanel.RefundReason;

[Authorize("Adminpanel.RefundReason")]
public class RefundReasonAppService(adminpanelDbContext db)
    : NamedEntityAppService<RefundReason, RefundReasonDto, CreateUpdateRefundReasonDto>(db, "RefundReason:NotFound"), IRefundReasonAppService
{
    public new async Task<RefundReasonDto> GetAsync(Guid id)
        => (await MapAsync<RefundReasonDto>(id)).ValueOrDefault ?? throw new UserFriendlyException(L["RefundReason:NotFound"]);
}
