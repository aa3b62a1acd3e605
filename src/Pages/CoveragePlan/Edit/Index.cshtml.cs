/*
 * Prepares the edit form for an existing coverage plan. OnGetAsync first loads the plan's update
 * DTO by Id. It then builds each dropdown and marks the options that match the plan's saved
 * values: currency, branches, the parent, complementary and last complementary price lists, and
 * the linked requirements form. The plan must be loaded before the lists are built, since every
 * Selected flag reads it.
 */
using gardenor.lims.adminpanel.Branch;
using gardenor.lims.adminpanel.CoveragePlan;
using gardenor.lims.adminpanel.Currency;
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

namespace gardenor.lims.adminpanel.Web.Pages.CoveragePlan.Edit
{
    [Authorize(adminpanelPermissions.CoveragePlan.Default)]
    public class IndexModel : adminpanelPageModel
    {
        /// <summary>
        /// The plan's Id, bound from the query string on GET and passed to GetForUpdateAsync.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public UpdateCoveragePlanDto CoveragePlan { get; set; } = new UpdateCoveragePlanDto();

        public List<SelectListItem> BranchesSelectList { get; set; } = new List<SelectListItem>();
        /// <summary>
        /// A placeholder with an empty value sits at index 0; the loaded price lists are appended
        /// after it.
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
        private readonly ICoveragePlanAppService CoveragePlanAppService;
        private readonly IQuestionnaireAppService QuestionnaireAppService;
        public IndexModel(
            IBranchAppService branchAppService,
            IMainPriceListAppService mainPriceListAppService,
            ICurrencyAppService currencyAppService,
            ICoveragePlanAppService coveragePlanAppService,
            IQuestionnaireAppService questionnaireAppService
            )
        {
            BranchAppService = branchAppService;
            MainPriceListAppService = mainPriceListAppService;
            CurrencyAppService = currencyAppService;
            CoveragePlanAppService = coveragePlanAppService;
            QuestionnaireAppService = questionnaireAppService;
        }
        public async Task OnGetAsync()
        {
            // Replaces the default empty DTO; every list below reads this result to set Selected.
            CoveragePlan = (await CoveragePlanAppService.GetForUpdateAsync(Id)).Value;

            // Marks the currency whose Id equals the plan's CurrencyId.
            CurrencySelectList = (await CurrencyAppService.GetCurrenciesSelectTwoListAsync()).Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())
            {
                Selected = CoveragePlan.CurrencyId == s.Id
            }).ToList();

            // Capped at 1000 branches; branches past that count get no option and so cannot show
            // as selected.
            var branchList = (await BranchAppService.GetListAsync(new BranchGetListDto
            {
                MaxResultCount= 1000
            })).Value;
            // Multi-select: each branch whose Id is in BranchIds is selected. Example: BranchIds
            // {A, C} over branches A, B, C selects A and C and leaves B unselected.
            BranchesSelectList = branchList.Items.Select(s => new SelectListItem(s.Name, s.Id.ToString())
            {
                Selected = CoveragePlan.BranchIds.Contains(s.Id)
            }).ToList();


            // If ParentCoveragePlan is null, the ?. access yields null and the comparison with a
            // Guid is false. No price list is marked then, so the placeholder stays first and
            // unselected.
            this.ParentPriceListSelectList.AddRange((await MainPriceListAppService.GetMainPriceListsSelectTwoListAsync()).Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())
            {
                Selected = CoveragePlan.ParentCoveragePlan?.PriceListId == s.Id
            }).ToList());

            // Same rule, matched against the complementary plan's price list; the service is
            // called again for this list.
            this.ComplementaryPriceListSelectList.AddRange((await MainPriceListAppService.GetMainPriceListsSelectTwoListAsync()).Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())
            {
                Selected = CoveragePlan.ComplementaryCoveragePlan?.PriceListId == s.Id
            }).ToList());

            // Same rule for the last complementary plan's price list.
            this.LastComplementaryPriceListSelectList.AddRange((await MainPriceListAppService.GetMainPriceListsSelectTwoListAsync()).Value.Select(s => new SelectListItem(s.Text, s.Id.ToString())
            {
                Selected = CoveragePlan.LastComplementaryCoveragePlan?.PriceListId == s.Id
            }).ToList());

            var requirementForms = await QuestionnaireAppService.GetQuestionnaireSelectTwoListAsync();
            // Preselects the questionnaire whose Id equals LinkedRequirementsFormId; if none
            // match, no form is marked.
            this.RequirementForms = requirementForms.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())
            {
                Selected = CoveragePlan.LinkedRequirementsFormId == x.Id
            }).ToList();
        }
    }
}
