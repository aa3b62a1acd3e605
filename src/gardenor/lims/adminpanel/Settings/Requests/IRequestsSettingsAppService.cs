/*
 * Declares reading and updating requests settings, whose DTO has no properties, so it stores an
 * empty JSON object.
 */
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Requests;

public interface IRequestsSettingsAppService : IApplicationService
{
    Task<RequestsSettingDto> GetAsync();
    Task UpdateAsync(RequestsSettingDto input);
}

public class RequestsSettingDto
{
}
