/*
 * View component for authenticated users that renders the pathology settings form. It fetches the
 * current PathologySettingDto and passes it unchanged as the model of the group's Default view.
 */
using gardenor.lims.adminpanel.Settings.Pathology;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.PathologySettingGroup
{
    [Authorize]
    public class PathologySettingsComponent : AbpViewComponent
    {
        protected IPathologySettingsAppService PathologySettingsAppService { get; }

        public PathologySettingsComponent(IPathologySettingsAppService pathologySettingsAppService)
        {
            PathologySettingsAppService = pathologySettingsAppService;
        }

        public virtual async Task<IViewComponentResult> InvokeAsync()
        {
            PathologySettingDto model = await PathologySettingsAppService.GetAsync();
            // The view is addressed by its full path, so moving Default.cshtml means updating this
            // string.
            return View("~/Pages/SettingManagement/Components/PathologySettingGroup/Default.cshtml", model);
        }
    }
}
