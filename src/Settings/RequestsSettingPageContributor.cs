/*
 * Adds a "requests" group to the settings page, titled by the localized Settings:Requests text and
 * rendered by RequestsSettingsComponent, for users holding the Adminpanel.RequestsSettings
 * permission.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.RequestsSettingGroup;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;
namespace gardenor.lims.adminpanel.Web.Settings;

public class RequestsSettingPageContributor : SettingPageContributorBase, ITransientDependency
{
    public RequestsSettingPageContributor()
    {
        // The base class checks the permissions declared here before the group is added, so users
        // without this permission never see it.
        RequiredPermissions("Adminpanel.RequestsSettings");
    }
    public override Task ConfigureAsync(SettingPageCreationContext context)
    {
        var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();
        context.Groups.Add(new SettingPageGroup("requests", localizer["Settings:Requests"], typeof(RequestsSettingsComponent)));
        return Task.CompletedTask;
    }
}
