/*
 * Adds a booking group to ABP's setting management page for users with Adminpanel.BookingSettings.
 * The group renders a view component from the booking web namespace rather than from this
 * project's pages.
 */
using gardenor.lims.adminpanel.Localization;
using Microsoft.Extensions.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;

namespace gardenor.lims.adminpanel.Web.Settings
{
    public class BookingSettingPageContributor : SettingPageContributorBase, ITransientDependency
    {

        public BookingSettingPageContributor()
        {
            // Without this permission the base class check fails, and the group never reaches the
            // page.
            RequiredPermissions("Adminpanel.BookingSettings");
        }
        public override Task ConfigureAsync(SettingPageCreationContext context)
        {
            var localizer = context.ServiceProvider.GetRequiredService<IStringLocalizer<adminpanelResource>>();
            // The id is "booking", no component parameter is passed, and the order is 1000.
            context.Groups.Add(
             new SettingPageGroup(
                 "booking",
                 localizer["Settings:BookingSettings"],
                 typeof(gardenor.lims.booking.Web.Pages.SettingManagement.Components.BookingSettingGroup.BookingSettingsComponent),
                 null,
                 1000
             )
         );
            return Task.CompletedTask;
        }
    }
}
