/*
 * View component, gated by the Adminpanel.UpdateBannerAd policy, that renders the banner ad
 * settings form. InvokeAsync fetches the banner ad settings through the patient portal settings
 * service and copies just the image path into BannerAdSettingsViewModel, which is then handed to
 * the group's Default view.
 */
using gardenor.lims.patientportal.Settings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.BannerAdSettingGroup
{
    [Authorize("Adminpanel.UpdateBannerAd")]
    public class BannerAdSettingsComponent : AbpViewComponent
    {
        protected IPatientportalSettingsAppService PatientportalSettingsAppService { get; }

        public BannerAdSettingsComponent(IPatientportalSettingsAppService patientportalSettingsAppService)
        {
            PatientportalSettingsAppService = patientportalSettingsAppService;
        }

        public virtual async Task<IViewComponentResult> InvokeAsync()
        {
            var settings = await PatientportalSettingsAppService.GetBannerAdAsync();

            var viewModel = new BannerAdSettingsViewModel
            {
                ImagePath = settings.ImagePath
            };

            return View("~/Pages/SettingManagement/Components/BannerAdSettingGroup/Default.cshtml", viewModel);
        }
    }

    /// <summary>
    /// Record that carries only the image path to the banner ad view.
    /// </summary>
    public record BannerAdSettingsViewModel
    {
        public string ImagePath { get; set; }

    }
}
