/*
 * Declares reading and updating the registration defaults: the paid amount field, insurance
 * provider, coverage plan, date of birth format and patient search criteria.
 */
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.Settings.Registration;

public interface IRegistrationSettingsAppService : IApplicationService
{
    Task<RegistrationSettingsDto> GetAsync();
    Task UpdateAsync(RegistrationSettingsDto input);
}

public class RegistrationSettingsDto
{
    /// <summary>
    /// "Empty" is the default until a saved value replaces it.
    /// </summary>
    public string PaidAmountFieldDefault { get; set; } = "Empty";
    public Guid InsuranceProviderDefault { get; set; }
    public Guid CoveragePlanDefault { get; set; }
    public DateFormatEnum DefaultDateOfBirthFormat { get; set; }
    public PatientSearchCriteria DefaultPatientSearchCriteria { get; set; }
}
