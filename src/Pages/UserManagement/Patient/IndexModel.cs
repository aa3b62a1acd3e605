/*
 * Patient list page guarded by the Adminpanel.Patient.GetList policy; its GET handler loads no
 * data on the server.
 */
using gardenor.lims.adminpanel.Web.Pages;
using Microsoft.AspNetCore.Authorization;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.UserManagement.Patient
{
    [Authorize("Adminpanel.Patient.GetList")]
    public class IndexModel : adminpanelPageModel
    {
        public async Task OnGetAsync()
        {

        }
    }
}
