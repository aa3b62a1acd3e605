/*
 * Declares reading and updating the common settings group, which holds only PritavikUserName.
 */
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Common;

public interface ICommonSettingsAppService : IApplicationService
{
    Task<CommonSettingDto> GetAsync();
    Task UpdateAsync(CommonSettingDto input);
}

public class CommonSettingDto
{
    public string PritavikUserName { get; set; }
}
