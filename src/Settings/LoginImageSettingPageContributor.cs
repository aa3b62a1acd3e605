/*
 * Adds a group titled by the localized Settings:AdminPanelSettings text to ABP's setting
 * management page for users with Adminpanel.UpdateLoginImage. The group renders
 * AdminpanelSettingsComponent.
 */
using gardenor.lims.adminpanel.Localization;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;

namespace gardenor.lims.adminpanel.Web.Settings
{
    public class LoginImageSettingPageContributor : SettingPageContributorBase, ITransientDependency
    {

        public LoginImageSettingPageContributor()
        {
            // The base class checks this permission before the page lets ConfigureAsync add the
            // group.
            RequiredPermissions("Adminpanel.UpdateLoginImage");
        }
        public override Task ConfigureAsync(SettingPageCreationContext context)
        {
            var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();
            // The group id is "adminpanel.LoginImagePath", no component parameter is passed, and
            // the order is 1000.
            context.Groups.Add(
             new SettingPageGroup(
                 "adminpanel.LoginImagePath",
                 localizer["Settings:AdminPanelSettings"],
                 typeof(Pages.SettingManagement.Components.AdminpanelSettingsGroup.AdminpanelSettingsComponent),
                 null,
                 1000
             )
         );
            return Task.CompletedTask;
        }
    }
}
