/*
 * View component for authenticated users that renders the requests settings form. It passes the
 * RequestsSettingDto from the settings service unchanged as the model of the group's Default view.
 */
using gardenor.lims.adminpanel.Settings.Requests;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.RequestsSettingGroup
{
    [Authorize]
    public class RequestsSettingsComponent : AbpViewComponent
    {
        protected IRequestsSettingsAppService RequestsSettingsAppService { get; }

        public RequestsSettingsComponent(IRequestsSettingsAppService requestsSettingsAppService)
        {
            RequestsSettingsAppService = requestsSettingsAppService;
        }

        public virtual async Task<IViewComponentResult> InvokeAsync()
        {
            RequestsSettingDto model = await RequestsSettingsAppService.GetAsync();
            // The view is addressed by its full path, so moving Default.cshtml means updating this
            // string.
            return View("~/Pages/SettingManagement/Components/RequestsSettingGroup/Default.cshtml", model);
        }
    }
}
