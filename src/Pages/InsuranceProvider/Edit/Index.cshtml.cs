/*
 * Prepares the form for editing one insurance provider, chosen by the Id bound from the query
 * string. OnGetAsync first loads the provider's update DTO. It then builds the category and
 * requirement form dropdowns, marking as selected the options that match the provider's current
 * choices, so the form opens showing them. The provider must be loaded before the lists are built,
 * because the selection checks read it.
 */
using gardenor.lims.adminpanel.ProviderCategory;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.InsuranceProvider;
using gardenor.lims.questionnaire.Questionnaire;

namespace gardenor.lims.adminpanel.Web.Pages.InsuranceProvider.Edit;

[Authorize(adminpanelPermissions.InsuranceProvider.Update)]
public class IndexModel : adminpanelPageModel
{
    private IInsuranceProviderAppService InsuranceProviderAppService;
    private IProviderCategoryAppService ProviderCategoryAppService;
    private IQuestionnaireAppService QuestionnaireAppService;

    /// <summary>
    /// HiddenInput renders the id as a hidden field, so a form post carries back the id loaded
    /// here.
    /// </summary>
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    public UpdateInsuranceProviderDto InsuranceProvider { get; set; }
    public List<SelectListItem> ProviderCategories { get; set; } = new List<SelectListItem>();

    public List<SelectListItem> RequirementForms { get; set; } = new List<SelectListItem>();

    public IndexModel(IInsuranceProviderAppService insuranceProviderAppService,
                      IProviderCategoryAppService providerCategoryAppService,
                      IQuestionnaireAppService questionnaireAppService)
    {
        this.InsuranceProviderAppService = insuranceProviderAppService;
        this.ProviderCategoryAppService = providerCategoryAppService;
        this.QuestionnaireAppService = questionnaireAppService;
    }

    public async Task OnGetAsync()
    {
        InsuranceProvider = (await this.InsuranceProviderAppService.GetInsuranceProviderForUpdateAsync(Id)).Value;
        var providerCategories = await this.ProviderCategoryAppService.GetProviderCategoriesSelectTwoListAsync();
        // Exactly the entry whose id equals the provider's ProviderCategoryId is selected. For
        // example, if the provider's category matches the second entry, only that option is
        // selected; with no match, nothing is.
        ProviderCategories = providerCategories.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString(), x.Id == InsuranceProvider.ProviderCategoryId))
                                                   .ToList();

        var requirementForms = await this.QuestionnaireAppService.GetQuestionnaireSelectTwoListAsync();
        // A provider with no linked form has a null id, so HasValue is false and no option is
        // selected. When an id is set, the entry with the same id is selected.
        RequirementForms = requirementForms.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString(), InsuranceProvider.LinkedRequirementsFormId.HasValue && InsuranceProvider.LinkedRequirementsFormId == x.Id))
                                                 .ToList();
    }
}
