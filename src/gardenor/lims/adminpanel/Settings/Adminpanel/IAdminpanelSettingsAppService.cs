/*
 * Declares reading and updating the admin panel settings: the roles allowed to edit a user
 * signature, the login image path and a mobile number pattern.
 */
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Adminpanel;

public interface IAdminpanelSettingsAppService : IApplicationService
{
    Task<AdminPanelSettingsDto> GetAdminPanelSettingsAsync();
    Task UpdateAdminPanelSettingsAsync(AdminPanelSettingsDto input);
}

public class AdminPanelSettingsDto
{
    public string AllowedRolesToEditUserSignature { get; set; } = "";
    public string LoginImagePath { get; set; }
    public string MobileNumberRegex { get; set; }
}
