/*
 * View component for authenticated users that renders the common settings form. InvokeAsync loads
 * the common setting record and a list of Pritavik user names, then builds CommonSettingViewModel
 * from both. The users become a select list, and the option whose id equals the stored
 * PritavikUserName is pre-selected, so the form opens on the saved choice.
 */
using gardenor.lims.adminpanel.PritavikUser;
using gardenor.lims.adminpanel.Settings.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.CommonSettingGroup
{
    [Authorize]
    public class CommonSettingsComponent : AbpViewComponent
    {
        protected ICommonSettingsAppService CommonSettingsAppService { get; }
        protected IPritavikUserAppService PritavikUserAppService { get; }


        public CommonSettingsComponent(ICommonSettingsAppService commonSettingsAppService, IPritavikUserAppService pritavikUserAppService)
        {
            CommonSettingsAppService = commonSettingsAppService;
            PritavikUserAppService = pritavikUserAppService;
        }

        public virtual async Task<IViewComponentResult> InvokeAsync()
        {
            CommonSettingDto setting = await CommonSettingsAppService.GetAsync();
            var pritavikUsers = (await PritavikUserAppService.GetPritavikUserNameSelectListAsync()).Value;

            var viewModel = new CommonSettingViewModel()
            {
                Setting = setting,
                PritavikUserSelectList = pritavikUsers.Select(x => new SelectListItem(x.Text, x.Id, x.Id == setting.PritavikUserName)).ToList()
            };

            return View("~/Pages/SettingManagement/Components/CommonSettingGroup/Default.cshtml", viewModel);
        }
    }

    /// <summary>
    /// Both properties default to empty instances, so a model built without an initializer still
    /// gives the view non-null values.
    /// </summary>
    public class CommonSettingViewModel
    {
        public CommonSettingDto Setting { get; set; } = new CommonSettingDto();
        public List<SelectListItem> PritavikUserSelectList { get; set; } = new List<SelectListItem>();
    }
}
