using System.Text.Json;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings
{
    /// <summary>The values of a settings group, kept as JSON under the group's name.</summary>
    public class SettingGroup
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>Reads and writes one settings group of the module's database.</summary>
    public abstract class SettingsGroupAppService<TDto>(adminpanelDbContext db, string group) : ApplicationService where TDto : new()
    {
        public async Task<TDto> GetAsync()
        {
            var row = await db.SettingGroups.FindAsync(group);
            return row == null ? new TDto() : JsonSerializer.Deserialize<TDto>(row.Value);
        }

        public virtual async Task UpdateAsync(TDto input)
        {
            var row = await db.SettingGroups.FindAsync(group) ?? db.SettingGroups.Add(new SettingGroup { Name = group }).Entity;
            row.Value = JsonSerializer.Serialize(input);
            await db.SaveChangesAsync();
        }
    }
}

namespace gardenor.lims.adminpanel.Settings.Adminpanel
{
    [Authorize]
    public class AdminpanelSettingsAppService(adminpanelDbContext db) : SettingsGroupAppService<AdminPanelSettingsDto>(db, "adminpanel"), IAdminpanelSettingsAppService
    {
        public Task<AdminPanelSettingsDto> GetAdminPanelSettingsAsync() => GetAsync();

        /// <summary>The roles allowed to edit a signature are a comma-separated list, empty rather than null.</summary>
        [Authorize("Adminpanel.UpdateLoginImage")]
        public Task UpdateAdminPanelSettingsAsync(AdminPanelSettingsDto input)
        {
            input.AllowedRolesToEditUserSignature ??= "";
            return UpdateAsync(input);
        }
    }
}

namespace gardenor.lims.adminpanel.Settings.Common
{
    [Authorize]
    public class CommonSettingsAppService(adminpanelDbContext db) : SettingsGroupAppService<CommonSettingDto>(db, "common"), ICommonSettingsAppService
    {
        [Authorize("Adminpanel.CommonSettings")]
        public override Task UpdateAsync(CommonSettingDto input) => base.UpdateAsync(input);
    }
}

namespace gardenor.lims.adminpanel.Settings.Pathology
{
    [Authorize]
    public class PathologySettingsAppService(adminpanelDbContext db) : SettingsGroupAppService<PathologySettingDto>(db, "pathology"), IPathologySettingsAppService
    {
        [Authorize("Adminpanel.PathologySettings")]
        public override Task UpdateAsync(PathologySettingDto input) => base.UpdateAsync(input);
    }
}

namespace gardenor.lims.adminpanel.Settings.Registration
{
    [Authorize]
    public class RegistrationSettingsAppService(adminpanelDbContext db) : SettingsGroupAppService<RegistrationSettingsDto>(db, "registration"), IRegistrationSettingsAppService
    {
    }
}

namespace gardenor.lims.adminpanel.Settings.Requests
{
    [Authorize]
    public class RequestsSettingsAppService(adminpanelDbContext db) : SettingsGroupAppService<RequestsSettingDto>(db, "requests"), IRequestsSettingsAppService
    {
        [Authorize("Adminpanel.RequestsSettings")]
        public override Task UpdateAsync(RequestsSettingDto input) => base.UpdateAsync(input);
    }
}
