/*
 * Declares reading and updating pathology settings, whose DTO has no properties, so it stores an
 * empty JSON object.
 */
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Pathology;

public interface IPathologySettingsAppService : IApplicationService
{
    Task<PathologySettingDto> GetAsync();
    Task UpdateAsync(PathologySettingDto input);
}

public class PathologySettingDto
{
}
