/*
 * Adds a banner ad group to ABP's setting management page for users who hold
 * Adminpanel.UpdateBannerAd. The group is titled by the localized Settings:BannerAd text and
 * renders BannerAdSettingsComponent.
 */
using gardenor.lims.adminpanel.Localization;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;

namespace gardenor.lims.adminpanel.Web.Settings
{
    public class BannerAdSettingPageContributor : SettingPageContributorBase, ITransientDependency
    {

        public BannerAdSettingPageContributor()
        {
            // The base class checks these permissions, and the settings page calls ConfigureAsync
            // only for contributors that pass.
            RequiredPermissions("Adminpanel.UpdateBannerAd");
        }
        public override Task ConfigureAsync(SettingPageCreationContext context)
        {
            var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();
            // The arguments are the group id, its title, the view component type, no parameter for
            // that component, and an order of 1000.
            context.Groups.Add(
             new SettingPageGroup(
                 "patientportal.BannerAdImagePath",
                 localizer["Settings:BannerAd"],
                 typeof(Pages.SettingManagement.Components.BannerAdSettingGroup.BannerAdSettingsComponent),
                 null,
                 1000
             )
         );
            return Task.CompletedTask;
        }
    }
}
