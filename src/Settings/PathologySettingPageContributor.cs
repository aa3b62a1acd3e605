/*
 * Adds a "pathology" group to the settings page, titled by the localized Settings:Pathology text
 * and rendered by PathologySettingsComponent, for users holding the Adminpanel.PathologySettings
 * permission.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.PathologySettingGroup;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;

namespace gardenor.lims.adminpanel.Web.Settings;

public class PathologySettingPageContributor : SettingPageContributorBase, ITransientDependency
{
    public PathologySettingPageContributor()
    {
        // The base class checks the permissions declared here before the group is added, so users
        // without this permission never see the pathology group.
        RequiredPermissions("Adminpanel.PathologySettings");
    }
    public override Task ConfigureAsync(SettingPageCreationContext context)
    {
        var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();

        context.Groups.Add(new SettingPageGroup("pathology", localizer["Settings:Pathology"], typeof(PathologySettingsComponent)));
        return Task.CompletedTask;
    }
}
