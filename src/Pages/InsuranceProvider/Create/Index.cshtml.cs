/*
 * Prepares the form for creating an insurance provider. OnGetAsync fills two dropdowns, one of
 * provider categories and one of questionnaires offered as requirement forms. Each list comes from
 * its own service's select-two list, mapped to options with the entry text shown and the id as the
 * value. The InsuranceProvider DTO starts empty for the form.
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

namespace gardenor.lims.adminpanel.Web.Pages.InsuranceProvider.Create;

[Authorize(adminpanelPermissions.InsuranceProvider.Create)]
public class IndexModel : adminpanelPageModel
{
    private IProviderCategoryAppService ProviderCategoryAppService;
    private IQuestionnaireAppService QuestionnaireAppService;
    public CreateInsuranceProviderDto InsuranceProvider = new CreateInsuranceProviderDto();
    public List<SelectListItem> ProviderCategories { get; set; } = new List<SelectListItem>();
    public List<SelectListItem> RequirementForms { get; set; } = new List<SelectListItem>();
    /// <summary>
    /// The only property here bound from posted data; the dropdown lists and the DTO are filled or
    /// created on the server.
    /// </summary>
    [BindProperty]
    public string AddionalInfo { get; set; }

    public IndexModel(IProviderCategoryAppService providerCategoryAppService,
                      IQuestionnaireAppService questionnaireAppService)
    {
        this.ProviderCategoryAppService = providerCategoryAppService;
        this.QuestionnaireAppService = questionnaireAppService;
    }

    public async Task OnGetAsync()
    {
        var providerCategories = await this.ProviderCategoryAppService.GetProviderCategoriesSelectTwoListAsync();
        ProviderCategories = providerCategories.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();
        // No option is marked selected in either list, since a new provider has no category or
        // linked form yet.
        var requirementForms = await this.QuestionnaireAppService.GetQuestionnaireSelectTwoListAsync();

        RequirementForms = requirementForms.Value.Select(x => new SelectListItem(x.Text, x.Id.ToString())).ToList();
    }
}
