/*
 * Adds a "registration" group to the settings page, titled by the localized Settings:Registration
 * text and rendered by RegistrationSettingsComponent.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.RegistrationSettingGroup;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;
namespace gardenor.lims.adminpanel.Web.Settings;

public class RegistrationSettingPageContributor : SettingPageContributorBase, ITransientDependency
{
    /// <summary>
    /// No constructor declares a required permission, so this contributor adds no permission check
    /// of its own.
    /// </summary>
    public override Task ConfigureAsync(SettingPageCreationContext context)
    {
        var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();
        context.Groups.Add(new SettingPageGroup("registration", localizer["Settings:Registration"], typeof(RegistrationSettingsComponent)));
        return Task.CompletedTask;
    }
}
