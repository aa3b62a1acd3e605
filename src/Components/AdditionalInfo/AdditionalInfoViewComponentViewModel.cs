/*
 * View models for the additional-info widget. Type records carry an obligatoriness already
 * resolved for one entity type, and value records add the stored value. The component model groups
 * all types, the required subset, the existing values and a flag.
 */
using gardenor.lims.adminpanel.Enums;
using System;
using System.Collections.Generic;

namespace gardenor.lims.adminpanel.Web.Components.AdditionalInfo;

public record AdditionalInfoTypeViewModel(Guid Id, string Name, string ValidationRegex, ObligatorinessEnum Obligatoriness);
public sealed record AdditionalInfoViewModel(Guid Id, string Name, string ValidationRegex, ObligatorinessEnum Obligatoriness, string AdditionalInfoValue);

public class AdditionalInfoViewComponentModel
{
    public List<AdditionalInfoTypeViewModel>? AdditionalInfoTypesViewModel { get; set; }
    public List<AdditionalInfoTypeViewModel>? AdditionalInfoRequiredTypesViewModel { get; set; }
    public List<AdditionalInfoViewModel>? AdditionalInfoListViewModel { get; set; }
    /// <summary>
    /// Filled from the count of a separate select-list query; it is not derived from the lists
    /// above.
    /// </summary>
    public bool AddAdditionalInfo { get; set; }
}
