using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Pathology;

public interface IPathologySettingsAppService : IApplicationService
{
    Task<PathologySettingDto> GetAsync();
}

public class PathologySettingDto
{
}
