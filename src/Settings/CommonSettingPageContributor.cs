/*
 * Adds a "common" group to the settings page, titled by the localized Settings:Common text and
 * rendered by CommonSettingsComponent, for users holding the Adminpanel.CommonSettings permission.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.CommonSettingGroup;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;
namespace gardenor.lims.adminpanel.Web.Settings;

public class CommonSettingPageContributor : SettingPageContributorBase, ITransientDependency
{
    public CommonSettingPageContributor()
    {
        // The base class checks the permissions declared here before the group is added, so users
        // without this permission never see it.
        RequiredPermissions("Adminpanel.CommonSettings");
    }
    public override Task ConfigureAsync(SettingPageCreationContext context)
    {
        var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();

        context.Groups.Add(new SettingPageGroup("common", localizer["Settings:Common"], typeof(CommonSettingsComponent)));
        return Task.CompletedTask;
    }
}
