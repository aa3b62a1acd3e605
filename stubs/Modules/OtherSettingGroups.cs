// Stand-ins for the settings groups of the patient portal, booking and auto-validation modules,
// and the patient portal's banner-ad setting. Their values are kept in the JSON file named by
// Settings:StandInFile.
using System.Text.Json;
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

        public void Write(string group, JsonObject values)
        {
            lock (this)
            {
                var all = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath))!.AsObject() : new JsonObject();
                all[group] = values.DeepClone();
                File.WriteAllText(FilePath, all.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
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

        public Task UpdateBannerAdAsync(BannerAdDto input)
        {
            var values = store.Read("patientportal");
            values["BannerAdImagePath"] = input.ImagePath;
            store.Write("patientportal", values);
            return Task.CompletedTask;
        }
    }

    /// <summary>A settings group whose values are kept as one JSON object in the store.</summary>
    public abstract class ModuleSettingsComponent(ModuleSettingStore store, string group, params string[] names) : AbpViewComponent
    {
        public IViewComponentResult Invoke()
        {
            var values = store.Read(group);
            return View("~/Views/ModuleSettingsGroup.cshtml", (group, names.ToDictionary(n => n, n => values[n]?.ToString())));
        }
    }
}

namespace gardenor.lims.patientportal.Web.Pages.SettingManagement.Components.PatientportalSettingGroup
{
    public class PatientportalSettingsComponent(gardenor.lims.patientportal.Settings.ModuleSettingStore store)
        : gardenor.lims.patientportal.Settings.ModuleSettingsComponent(store, "patientportal", "PortalUrl", "AllowSelfRegistration");
}

namespace gardenor.lims.booking.Web.Pages.SettingManagement.Components.BookingSettingGroup
{
    public class BookingSettingsComponent(gardenor.lims.patientportal.Settings.ModuleSettingStore store)
        : gardenor.lims.patientportal.Settings.ModuleSettingsComponent(store, "booking", "SlotMinutes", "MaxDaysAhead");
}

namespace gardenor.lims.autovalidation.Web.Pages.SettingManagement.Components.AutovalidationSettingGroup
{
    public class AutovalidationSettingsComponent(gardenor.lims.patientportal.Settings.ModuleSettingStore store)
        : gardenor.lims.patientportal.Settings.ModuleSettingsComponent(store, "autovalidation", "Enabled", "DeltaCheckPercent");
}
