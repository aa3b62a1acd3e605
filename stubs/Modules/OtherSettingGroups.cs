// Stand-ins for the settings groups of the patient portal, booking and auto-validation modules,
// and the patient portal's banner-ad setting. Their values are kept in the JSON file named by
// Settings:StandInFile.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Volo.Abp.Application.Services;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.DependencyInjection;

namespace gardenor.lims.patientportal.Settings
{
    public class ModuleSettingStore(IConfiguration configuration) : ISingletonDependency
    {
        private string FilePath => configuration["Settings:StandInFile"] ?? "module-settings.json";

        public JsonObject Read(string group)
        {
            lock (this)
            {
                var all = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath))!.AsObject() : new JsonObject();
                return all[group]?.AsObject().DeepClone().AsObject() ?? new JsonObject();
            }
        }

        public void Write(string group, string name, string value)
        {
            lock (this)
            {
                var all = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath))!.AsObject() : new JsonObject();
                var values = all[group]?.AsObject() ?? new JsonObject();
                values[name] = value;
                all[group] = values.DeepClone();
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath))!);
                File.WriteAllText(FilePath, all.ToJsonString());
            }
        }
    }

    public class BannerAdDto
    {
        public string ImagePath { get; set; }
    }

    public interface IPatientportalSettingsAppService : IApplicationService
    {
        Task<BannerAdDto> GetBannerAdAsync();
        Task UpdateBannerAdAsync(BannerAdDto input);
    }

    public class PatientportalSettingsAppService(ModuleSettingStore store) : ApplicationService, IPatientportalSettingsAppService
    {
        public Task<BannerAdDto> GetBannerAdAsync()
            => Task.FromResult(new BannerAdDto { ImagePath = store.Read("patientportal")["BannerAdImagePath"]?.GetValue<string>() });

        [Microsoft.AspNetCore.Authorization.Authorize("Adminpanel.UpdateBannerAd")]
        public Task UpdateBannerAdAsync(BannerAdDto input)
        {
            store.Write("patientportal", "BannerAdImagePath", input.ImagePath);
            return Task.CompletedTask;
        }
    }

    /// <summary>A settings group of another module: it shows the values the store keeps for the group.</summary>
    public abstract class ModuleSettingsComponent(ModuleSettingStore store, string group) : AbpViewComponent
    {
        public IViewComponentResult Invoke()
            => View("~/Views/ModuleSettingsGroup.cshtml", (group, store.Read(group).ToDictionary(v => v.Key, v => v.Value?.ToString())));
    }
}

namespace gardenor.lims.patientportal.Web.Pages.SettingManagement.Components.PatientportalSettingGroup
{
    public class PatientportalSettingsComponent(gardenor.lims.patientportal.Settings.ModuleSettingStore store)
        : gardenor.lims.patientportal.Settings.ModuleSettingsComponent(store, "patientportal");
}

namespace gardenor.lims.booking.Web.Pages.SettingManagement.Components.BookingSettingGroup
{
    public class BookingSettingsComponent(gardenor.lims.patientportal.Settings.ModuleSettingStore store)
        : gardenor.lims.patientportal.Settings.ModuleSettingsComponent(store, "booking");
}

namespace gardenor.lims.autovalidation.Web.Pages.SettingManagement.Components.AutovalidationSettingGroup
{
    public class AutovalidationSettingsComponent(gardenor.lims.patientportal.Settings.ModuleSettingStore store)
        : gardenor.lims.patientportal.Settings.ModuleSettingsComponent(store, "autovalidation");
}
