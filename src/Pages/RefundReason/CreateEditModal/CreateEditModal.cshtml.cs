/*
 * One modal handles create and edit for a refund reason. The app service is resolved through the
 * base class's LazyServiceProvider instead of the constructor. With a default Id, RefundReason is
 * left null.
 */
using gardenor.lims.adminpanel.RefundReason;

namespace gardenor.lims.adminpanel.Web.Pages.RefundReason.CreateEditModal
{
    [Authorize("Adminpanel.RefundReason")]
    public class IndexModel : adminpanelPageModel
    {
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public RefundReasonDto RefundReason { get; set; }

        private IRefundReasonAppService _appService => LazyServiceProvider.LazyGetRequiredService<IRefundReasonAppService>();

        public async Task OnGetAsync()
        {
            if (Id != default)
            {
                // This call returns the DTO itself, not a wrapped result, so no Value unwrap is
                // needed.
                RefundReason = await _appService.GetAsync(Id);
            }
        }
    }
}
