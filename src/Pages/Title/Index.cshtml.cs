/*
 * Serves the title list page, which holds no data of its own; access requires the Adminpanel.Title
 * policy.
 */
using gardenor.lims.adminpanel.Title;

using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.Web.Pages.Title
{
    [Authorize("Adminpanel.Title")]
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
