/*
 * Adds an "autovalidation" group to the settings page, titled by the localized
 * Settings:AutoValidationSettings text and rendered by the autovalidation module's
 * AutovalidationSettingsComponent.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.autovalidation.Web.Pages.SettingManagement.Components.AutovalidationSettingGroup;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;

namespace gardenor.lims.adminpanel.Web.Settings;

public class AutoValidationSettingPageContributor : SettingPageContributorBase, ITransientDependency
{
    /// <summary>
    /// Unlike the contributors that call RequiredPermissions, this one declares no permission, and
    /// it registers itself as a transient service through ITransientDependency.
    /// </summary>
    public override Task ConfigureAsync(SettingPageCreationContext context)
    {
        var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();
        context.Groups.Add(new SettingPageGroup("autovalidation", localizer["Settings:AutoValidationSettings"], typeof(AutovalidationSettingsComponent)));
        return Task.CompletedTask;
    }
}
