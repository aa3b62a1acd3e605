/*
 * Shows the refund reason page; OnGet loads no data.
 */
namespace gardenor.lims.adminpanel.Web.Pages.RefundReason
{
    public class IndexModel : PageModel
    {
        public void OnGet()
        {

        }
    }
}
