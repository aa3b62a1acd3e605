/*
 * Renders the additional-info widget for an entity type name and an optional entity id.
 * InvokeAsync first loads every info type for that entity type and resolves each type's
 * obligatoriness for it. When an id is given, it then loads that entity's stored values. Last, it
 * sets a flag from a second type query and passes the model to the Default view. Both helpers fill
 * the same model held on the component instance, so they must run before View is called.
 */
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.AdditionalInfoType;
using gardenor.lims.adminpanel.Enums;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;

namespace gardenor.lims.adminpanel.Web.Components.AdditionalInfo;

[Widget]
public class AdditionalInfoWidgetViewComponent
    : AbpViewComponent
{
    private readonly IAdditionalInfoTypeAppService AdditionalInfoTypeAppService;
    private readonly IAdditionalInfoAppService AdditionalInfoAppService;
            /// <summary>
            /// Raw type DTOs from the last load, kept after being projected into the model.
            /// </summary>
            public List<AdditionalInfoTypeDto>? AdditionalInfoTypes { get; set; }
    /// <summary>
    /// Shared model that the helper methods write into; InvokeAsync hands it to the view.
    /// </summary>
    private AdditionalInfoViewComponentModel AdditionalInfoViewComponentModel { get; set; } = new AdditionalInfoViewComponentModel();
    public AdditionalInfoWidgetViewComponent(
        IAdditionalInfoTypeAppService additionalInfoTypeAppService,
        IAdditionalInfoAppService additionalInfoAppService)
    {
        AdditionalInfoTypeAppService = additionalInfoTypeAppService;
        AdditionalInfoAppService = additionalInfoAppService;
    }

    public async Task<IViewComponentResult> InvokeAsync(
        string entityType,
        Guid? entityId)
    {
        // Must complete before the view is returned, because it populates the type lists and the
        // value list on the shared model.
        await LoadAdditionalInfoListTypeAsync(entityType, entityId);
        AdditionalInfoViewComponentModel.AddAdditionalInfo = await CheckAdditionalInfoObligatoriness(entityType);
        return View("~/Components/AdditionalInfo/Default.cshtml", AdditionalInfoViewComponentModel);
    }

    /// <summary>
    /// Fills the type list and its Required subset, then the stored values when entityId has a
    /// value.
    /// </summary>
    private async Task LoadAdditionalInfoListTypeAsync(
        string entityType,
        Guid? entityId)
    {
        AdditionalInfoTypes = (await AdditionalInfoTypeAppService.GetAdditionalInfoTypesListAsync(entityType)).Value;
        AdditionalInfoViewComponentModel.AdditionalInfoTypesViewModel = AdditionalInfoTypes
                                                                       .Select(x =>
                                                                       {
                                                                           // Picks the obligatoriness column that matches the
                                                                           // entity type name. Matching is exact and
                                                                           // case-sensitive, so "patient" or any unlisted name
                                                                           // resolves to NotRequired for every type.
                                                                           var entityTypeEnum = entityType switch
                                                                           {
                                                                               "User" => x.UserObligatoriness,
                                                                               "Patient" => x.PatientObligatoriness,
                                                                               "Doctor" => x.DoctorObligatoriness,
                                                                               "Phlebotomist" => x.PhlebotomistObligatoriness,
                                                                               "Branch" => x.BranchObligatoriness,
                                                                               "Registration" => x.RegistrationObligatoriness,
                                                                               "InsuranceProvider" => x.InsuranceProviderObligatoriness,
                                                                               _ => ObligatorinessEnum.NotRequired,
                                                                           };
                                                                           return new AdditionalInfoTypeViewModel(x.Id, x.Name, x.ValidationRegex, entityTypeEnum);
                                                                       })
                                                                       .ToList();
        // Derived from the list just built. For example, types resolved as Required, NotRequired
        // and Required give two entries.
        AdditionalInfoViewComponentModel.AdditionalInfoRequiredTypesViewModel = AdditionalInfoViewComponentModel.AdditionalInfoTypesViewModel.Where(x => x.Obligatoriness == ObligatorinessEnum.Required).ToList();

        // With no entity id, the value list is left unset, and the view gets no existing values.
        if (entityId.HasValue)
        {
            var additionalInfoListRequestDto = new AdditionalInfoGetListDto
            {
                EntityTypeId = entityId
            };
            // Values are requested by entity id alone through EntityTypeId; the entity type string
            // is not sent.
            var additionalInfoList = (await AdditionalInfoAppService.GetListAsync(additionalInfoListRequestDto)).Value;
            // Drops values whose obligatoriness is NotRequired. The record's Id is the info type
            // id, not the stored value's id.
            AdditionalInfoViewComponentModel.AdditionalInfoListViewModel = additionalInfoList.Items.Where(x => x.Obligatoriness != ObligatorinessEnum.NotRequired)
                .Select(x => new AdditionalInfoViewModel(x.AdditionalInfoTypeId, x.AdditionalInfoTypeName, x.ValidationRegex, x.Obligatoriness, x.AdditionalInfoValue)).ToList();
        }
    }

    /// <summary>
    /// Returns true when the select-list query returns at least one entry for the entity type, and
    /// false when it returns none. This query is separate from the type list loaded above.
    /// </summary>
    private async Task<bool> CheckAdditionalInfoObligatoriness(string entityType)
    {
        var result = await AdditionalInfoTypeAppService.GetAdditionalInfoTypesSelectTwoListAsync(entityType);
        if (result.Value.Count > 0)
        {
            return true;
        }
        return false;
    }
}
