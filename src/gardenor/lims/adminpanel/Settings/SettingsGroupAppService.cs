/*
 * Stores each settings group as one JSON row keyed by the group name, with one small service per
 * group. The generic base reads the row and deserializes it into the group's DTO, or returns a
 * fresh DTO when no row exists, and writes by serializing the whole DTO over the row. Subclasses
 * pick the group name and, by overriding UpdateAsync, add a permission to writes.
 */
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
    public abstract class SettingsGroupAppService<TDto> : ApplicationService where TDto : new()
    {
        private readonly adminpanelDbContext db;
        private readonly string group;

        protected SettingsGroupAppService(adminpanelDbContext db, string group)
        {
            this.db = db;
            this.group = group;
        }

        public async Task<TDto> GetAsync()
        {
            var row = await db.SettingGroups.FindAsync(group);
            // A missing row yields the DTO's own defaults; a stored row missing a property also
            // keeps that default, since deserialization starts from the parameterless constructor.
            return row == null ? new TDto() : JsonSerializer.Deserialize<TDto>(row.Value);
        }

        public virtual async Task UpdateAsync(TDto input)
        {
            // Adds the row on first write; Add returns the tracked entity, so the value set next
            // is saved either way.
            var row = await db.SettingGroups.FindAsync(group) ?? db.SettingGroups.Add(new SettingGroup { Name = group }).Entity;
            // Each write replaces the stored JSON with the whole DTO, so a field left null or
            // default overwrites the saved value.
            row.Value = JsonSerializer.Serialize(input);
            await db.SaveChangesAsync();
        }
    }
}

namespace gardenor.lims.adminpanel.Settings.Adminpanel
{
    [Authorize]
    public class AdminpanelSettingsAppService : SettingsGroupAppService<AdminPanelSettingsDto>, IAdminpanelSettingsAppService
    {
        public AdminpanelSettingsAppService(adminpanelDbContext db) : base(db, "adminpanel")
        {
        }

        /// <summary>
        /// Only renames GetAsync for the interface.
        /// </summary>
        public Task<AdminPanelSettingsDto> GetAdminPanelSettingsAsync() => GetAsync();

        /// <summary>The roles allowed to edit a signature are a comma-separated list, empty rather than null.</summary>
        [Authorize("Adminpanel.UpdateLoginImage")]
        public Task UpdateAdminPanelSettingsAsync(AdminPanelSettingsDto input)
        {
            // Sets the field on the caller's object before it is serialized.
            input.AllowedRolesToEditUserSignature ??= "";
            return UpdateAsync(input);
        }
    }
}

namespace gardenor.lims.adminpanel.Settings.Common
{
    [Authorize]
    public class CommonSettingsAppService : SettingsGroupAppService<CommonSettingDto>, ICommonSettingsAppService
    {
        public CommonSettingsAppService(adminpanelDbContext db) : base(db, "common")
        {
        }

        /// <summary>
        /// Reading needs only a signed-in user; writing also needs this policy.
        /// </summary>
        [Authorize("Adminpanel.CommonSettings")]
        public override Task UpdateAsync(CommonSettingDto input) => base.UpdateAsync(input);
    }
}

namespace gardenor.lims.adminpanel.Settings.Pathology
{
    [Authorize]
    public class PathologySettingsAppService : SettingsGroupAppService<PathologySettingDto>, IPathologySettingsAppService
    {
        public PathologySettingsAppService(adminpanelDbContext db) : base(db, "pathology")
        {
        }

        [Authorize("Adminpanel.PathologySettings")]
        public override Task UpdateAsync(PathologySettingDto input) => base.UpdateAsync(input);
    }
}

namespace gardenor.lims.adminpanel.Settings.Registration
{
    [Authorize]
    public class RegistrationSettingsAppService : SettingsGroupAppService<RegistrationSettingsDto>, IRegistrationSettingsAppService
    {
        /// <summary>
        /// No override, so any signed-in user may update these settings.
        /// </summary>
        public RegistrationSettingsAppService(adminpanelDbContext db) : base(db, "registration")
        {
        }
    }
}

namespace gardenor.lims.adminpanel.Settings.Requests
{
    [Authorize]
    public class RequestsSettingsAppService : SettingsGroupAppService<RequestsSettingDto>, IRequestsSettingsAppService
    {
        public RequestsSettingsAppService(adminpanelDbContext db) : base(db, "requests")
        {
        }

        [Authorize("Adminpanel.RequestsSettings")]
        public override Task UpdateAsync(RequestsSettingDto input) => base.UpdateAsync(input);
    }
}
