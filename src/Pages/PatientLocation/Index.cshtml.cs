/*
 * Shows the patient location page; OnGet loads no data.
 */
namespace gardenor.lims.adminpanel.Web.Pages.PatientLocation
{
    public class IndexModel : PageModel
    {
        public void OnGet()
        {

        }
    }
}
