/*
 * View component that renders the admin panel settings form. InvokeAsync reads the current admin
 * panel settings and the full list of identity roles, then passes both to UpdateSettingsViewModel.
 * The view model keeps the raw setting strings and turns the roles into a select list. A role is
 * pre-selected when its name appears in the comma-separated allowed-roles setting.
 */
using gardenor.lims.adminpanel.Settings.Adminpanel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Identity;

namespace gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.AdminpanelSettingsGroup
{
    public class AdminpanelSettingsComponent : AbpViewComponent
    {
        private readonly IAdminpanelSettingsAppService SettingsAppService;
        private readonly IIdentityRoleAppService RoleAppService;

        public AdminpanelSettingsComponent(IIdentityRoleAppService roleAppService, IAdminpanelSettingsAppService settingsAppService)
        {
            RoleAppService = roleAppService;
            SettingsAppService = settingsAppService;
        }

        public virtual async Task<IViewComponentResult> InvokeAsync()
        {
            var settings = await SettingsAppService.GetAdminPanelSettingsAsync();
            var rolesList = (await RoleAppService.GetAllListAsync()).Items;

            return View("~/Pages/SettingManagement/Components/AdminpanelSettingsGroup/Default.cshtml", new UpdateSettingsViewModel(rolesList, settings.AllowedRolesToEditUserSignature, settings.LoginImagePath, settings.MobileNumberRegex));
        }
    }

    public class UpdateSettingsViewModel
    {
        public string LoginImagePath { get; set; }
        public string AllowedRolesToEditUserSignature { get; set; }

        public string MobileNumberRegex { get; set; }
        public List<SelectListItem> RolesSelectList { get; set; }

        public UpdateSettingsViewModel(IReadOnlyList<IdentityRoleDto> rolesList, string allowedRolesToEditUserSignature, string loginPath, string mobileNumberRegex)
        {
            AllowedRolesToEditUserSignature = allowedRolesToEditUserSignature;
            LoginImagePath = loginPath;
            // Matching ignores case and surrounding spaces on both sides: a setting of "Admin,
            // Doctor" becomes ["admin", "doctor"], so a role named "Doctor" is selected. The
            // setting must not be null, since Split is called on it directly.
            var allowedRoles = allowedRolesToEditUserSignature.Split(",").Select(x => x.ToLower().Trim()).ToList();

            // Each role's name serves as both the label and the value of its option, so the form
            // posts role names back, not role ids.
            RolesSelectList = rolesList.Select(x => new SelectListItem(x.Name, x.Name, allowedRoles.Contains(x.Name.ToLower().Trim()))).ToList();
            MobileNumberRegex = mobileNumberRegex;
        }
    }
}
