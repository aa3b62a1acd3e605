/*
 * Empty page model for the service list page, reachable only under the Adminpanel.Service policy;
 * it loads no data itself.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.Service
{
    [Authorize("Adminpanel.Service")]
    public class IndexModel : adminpanelPageModel
    {
        public IndexModel()
        {

        }
        public void OnGet()
        {

        }
    }
}
