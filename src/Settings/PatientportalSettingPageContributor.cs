/*
 * Adds a patient portal group to ABP's setting management page for users with
 * Adminpanel.PatientportalSettings. The group is titled by the localized
 * Settings:PatientportalSettings text and renders a view component from the patient portal web
 * namespace.
 */
using gardenor.lims.adminpanel.Localization;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;

namespace gardenor.lims.adminpanel.Web.Settings
{
    public class PatientportalSettingPageContributor : SettingPageContributorBase, ITransientDependency
    {

        public PatientportalSettingPageContributor()
        {
            // Permissions registered here gate the whole group, because the page skips
            // ConfigureAsync when the check fails.
            RequiredPermissions("Adminpanel.PatientportalSettings");
        }
        public override Task ConfigureAsync(SettingPageCreationContext context)
        {
            var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();
            // The id is "patientportal", no component parameter is passed, and the order is 1000.
            context.Groups.Add(
             new SettingPageGroup(
                 "patientportal",
                 localizer["Settings:PatientportalSettings"],
                 typeof(gardenor.lims.patientportal.Web.Pages.SettingManagement.Components.PatientportalSettingGroup.PatientportalSettingsComponent),
                 null,
                 1000
             )
         );
            return Task.CompletedTask;
        }
    }
}
