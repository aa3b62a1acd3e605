/*
 * Prepares the form for creating a coverage plan under an insurance provider. OnGetAsync fills the
 * dropdowns from application services. Currencies and up to 1000 branches replace their lists. The
 * three price-list lists keep a leading placeholder and get the main price lists appended. The
 * requirement form list preselects the form linked to the provider found through ProviderId.
 */
using gardenor.lims.adminpanel.Branch;
using gardenor.lims.adminpanel.CoveragePlan;
using gardenor.lims.adminpanel.Currency;
using gardenor.lims.adminpanel.InsuranceProvider;
using gardenor.lims.adminpanel.MainPriceList;
using gardenor.lims.adminpanel.Permissions;
using gardenor.lims.questionnaire.Questionnaire;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.Create
{
    [Authorize(adminpanelPermissions.CoveragePlan.Default)]
    public class IndexModel : adminpanelPageModel
    {
        /// <summary>
        /// Bound from the query string on GET; if absent it stays Guid.Empty, and that value is
        /// still passed to the provider lookup.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid ProviderId { get; set; }

        [BindProperty]
        public CreateUpdateCoveragePlanDto CoveragePlan { get; set; } = new CreateUpdateCoveragePlanDto();

        public List<SelectListItem> BranchesSelectList { get; set; } = new List<SelectListItem>();
        /// <summary>
        /// Starts with a "Please Select" item whose value is empty. OnGetAsync appends with
        /// AddRange, so the placeholder stays at index 0; the two lists below follow the same rule.
        /// </summary>
        public List<SelectListItem> ParentPriceListSelectList { get; set; } = new List<SelectListItem>
        {
            new SelectListItem("Please Select", "")
        };
        public List<SelectListItem> ComplementaryPriceListSelectList { get; set; } = new List<SelectListItem>
        {
            new SelectListItem("Please Select", "")
        };
        public List<SelectListItem> LastComplementaryPriceListSelectList { get; set; } = new List<SelectListItem>
        {
            new SelectListItem("Please Select", "")
        };
        public List<SelectListItem> CurrencySelectList { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> RequirementForms { get; set; } = new List<SelectListItem>();
        private readonly IBranchAppService BranchAppService;
        private readonly IMainPriceListAppService MainPriceListAppService;
        private readonly ICurrencyAppService CurrencyAppService;
        private readonly IInsuranceProviderAppService InsuranceProviderAppService;
        private readonly IQuestionnaireAppService QuestionnaireAppService;
        /// <summary>
        /// A constructor that sets only the currency service; the page is built with the full one below.
        /// </summary>
        public IndexModel(ICurrencyAppService currencyAppService)
        {
            CurrencyAppService = currencyAppService;
        }
        /// <summary>
        /// Of the two public constructors, this attribute marks the one the activator uses, so the
        /// page receives all five services.
        /// </summary>
        [ActivatorUtilitiesConstructor]
        public IndexModel(
            IBranchAppService branchAppService,
            IMainPriceListAppService mainPriceListAppService,
            ICurrencyAppService currencyAppService,
            IInsuranceProviderAppService insuranceProviderAppService,
            IQuestionnaireAppService questionnaireAppService
            )
        {
            BranchAppService = branchAppService;
            MainPriceListAppService = mainPriceListAppService;
            CurrencyAppService = currencyAppService;
            InsuranceProviderAppService = insuranceProviderAppService;
            QuestionnaireAppService = questionnaireAppService;
        }
        public async Task OnGetAsync()
        {
            // Option values are Ids as strings; this list is replaced whole and has no
            // placeholder.
            var currencyResult = await CurrencyAppService.GetCurrenciesSelectTwoListAsync();
            CurrencySelectList = currencyResult.Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())).ToList();

            // Caps the request at 1000 branches; any branches past that count get no option.
            var branchList = await BranchAppService.GetListAsync(new BranchGetListDto { MaxResultCount = 1000 });
            BranchesSelectList = branchList.Value.Items.Select(s => new SelectListItem(s.Name, s.Id.ToString())).ToList();

            // Each price-list dropdown makes its own service call, and none is preselected on
            // create.
            this.ParentPriceListSelectList.AddRange((await MainPriceListAppService.GetMainPriceListsSelectTwoListAsync()).Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())).ToList());
            this.ComplementaryPriceListSelectList.AddRange((await MainPriceListAppService.GetMainPriceListsSelectTwoListAsync()).Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())).ToList());
            this.LastComplementaryPriceListSelectList.AddRange((await MainPriceListAppService.GetMainPriceListsSelectTwoListAsync()).Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())).ToList());

            var provider = (await InsuranceProviderAppService.GetAsync(ProviderId)).Value;

            var requirementForms = await QuestionnaireAppService.GetQuestionnaireSelectTwoListAsync();
            // Selected is true only where the provider's linked form Id equals the option Id. A
            // null provider or linked form makes the lifted comparison false, so nothing is
            // preselected. Example: a provider linked to form X marks X alone.
            this.RequirementForms = requirementForms.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())
            {
                Selected = provider?.LinkedRequirementsForm?.Id == x.Id
            }).ToList();
        }
    }
}
