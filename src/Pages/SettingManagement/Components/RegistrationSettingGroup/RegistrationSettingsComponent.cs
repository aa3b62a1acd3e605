/*
 * View component that renders the registration settings form. InvokeAsync reads the stored
 * registration settings first, because the default insurance provider in them decides which
 * coverage plans are fetched. It then loads the insurance providers and builds
 * UpdateSettingsViewModel. Each dropdown pre-selects the option that matches the stored default:
 * paid-amount behaviour, insurance provider, coverage plan, date-of-birth format and patient
 * search criteria.
 */
using gardenor.lims.adminpanel.CoveragePlan;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.InsuranceProvider;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Settings.Registration;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.SettingManagement.Components.RegistrationSettingGroup
{
    public class RegistrationSettingsComponent : AbpViewComponent
    {
        private readonly IRegistrationSettingsAppService SettingsAppService;
        private readonly IInsuranceProviderAppService InsuranceProviderAppService;
        private readonly ICoveragePlanAppService CoveragePlanAppService;
        /// <summary>
        /// Supplies the labels of the paid-amount and patient-search-criteria options.
        /// </summary>
        private readonly IStringLocalizer<adminpanelResource> Localizer;

        public RegistrationSettingsComponent(IRegistrationSettingsAppService settingsAppService,
           IInsuranceProviderAppService insuranceProviderAppService, ICoveragePlanAppService coveragePlanAppService,
            IStringLocalizer<adminpanelResource> localizer)
        {
            SettingsAppService = settingsAppService;
            InsuranceProviderAppService = insuranceProviderAppService;
            CoveragePlanAppService = coveragePlanAppService;
            Localizer = localizer;
        }

        public virtual async Task<IViewComponentResult> InvokeAsync()
        {
            RegistrationSettingsDto settings = await SettingsAppService.GetAsync();
            var insuranceProviders = await InsuranceProviderAppService.GetInsuranceProvidersSelectTwoListAsync();
            // Only the default provider's plans are listed, so this call must come after the
            // settings are loaded.
            var coveragePlans = await CoveragePlanAppService.GetCoveragePlansSelectTwoListByProviderIdAsync(settings.InsuranceProviderDefault);

            // Resolves to the UpdateSettingsViewModel declared below in this namespace, not the
            // same-named class of the admin panel settings group. The paid-amount options use the
            // fixed values "Empty" and "Auto Filled With Due Amount", and the saved setting must
            // equal one of them exactly for it to be selected. A null PaidAmountFieldDefault would
            // throw at Equals. The enum-based lists use each member's byte value: a member with
            // value 2 gets option value "2", and for search criteria also the localization key
            // "PatientSearchCriteria:2".
            UpdateSettingsViewModel model = new UpdateSettingsViewModel
            {
                Settings = settings,
                PaidAmountFieldDefaultSelectList = new List<SelectListItem>()
                {
                    new SelectListItem(Localizer["Settings:Registration:PaidAmountFieldDefault:Empty"],"Empty")
                    {  Selected = settings.PaidAmountFieldDefault.Equals("Empty") },
                    new SelectListItem(Localizer["Settings:Registration:PaidAmountFieldDefault:AutoFilled"], "Auto Filled With Due Amount")
                    { Selected= settings.PaidAmountFieldDefault.Equals("Auto Filled With Due Amount")}
                },
                InsuranceProvidersList = insuranceProviders.Value
                    .Select(x => new SelectListItem(x.Text, x.Id.ToString())
                    {
                        Selected = settings.InsuranceProviderDefault == x.Id
                    })
                    .ToList(),
                CoveragePlansList = coveragePlans.Value
                    .Select(x => new SelectListItem(x.Text, x.Id.ToString())
                    {
                        Selected = settings.CoveragePlanDefault == x.Id
                    })
                    .ToList(),
                DateFormatSelectList = Enum.GetValues(typeof(DateFormatEnum))
                .Cast<DateFormatEnum>()
                .Select(x =>
                new SelectListItem
                {
                    Value = ((byte)x).ToString(),
                    Text = Common.DateFormatOptions.GetDateFormat(x),
                    Selected = settings.DefaultDateOfBirthFormat == x
                }).ToList(),
                PatientSearchCriteriaList = Enum.GetValues(typeof(PatientSearchCriteria))
                .Cast<PatientSearchCriteria>()
                .Select(x =>
                new SelectListItem
                {
                    Value = ((byte)x).ToString(),
                    Text = Localizer["PatientSearchCriteria:" + ((byte)x)],
                    Selected = settings.DefaultPatientSearchCriteria == x
                }).ToList()
            };

            return View("~/Pages/SettingManagement/Components/RegistrationSettingGroup/Default.cshtml", model);
        }
    }

    /// <summary>
    /// Model for the registration settings view. Settings holds the stored values, and each list
    /// holds the options of one dropdown, with the stored default marked as selected.
    /// </summary>
    public class UpdateSettingsViewModel
    {
        public RegistrationSettingsDto Settings { get; set; }
        public List<SelectListItem> PaidAmountFieldDefaultSelectList { get; set; }
        public List<SelectListItem> InsuranceProvidersList { get; set; }
        public List<SelectListItem> CoveragePlansList { get; set; }
        public List<SelectListItem> PatientSearchCriteriaList { get; set; }
        public List<SelectListItem> DateFormatSelectList { get; set; }
    }
}
