/*
 * Serves refund reasons through the shared named-entity base, hiding its GetAsync with one that
 * unwraps the mapped Result.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using Volo.Abp;

namespace gardenor.lims.adminpanel.RefundReason;

[Authorize("Adminpanel.RefundReason")]
public class RefundReasonAppService : NamedEntityAppService<RefundReason, RefundReasonDto, CreateUpdateRefundReasonDto>, IRefundReasonAppService
{
    public RefundReasonAppService(adminpanelDbContext db) : base(db, "RefundReason:NotFound")
    {
    }

    /// <summary>
    /// An empty Result value becomes a UserFriendlyException with the localized not-found text.
    /// </summary>
    public new async Task<RefundReasonDto> GetAsync(Guid id)
        => (await MapAsync<RefundReasonDto>(id)).ValueOrDefault ?? throw new UserFriendlyException(L["RefundReason:NotFound"]);
}
