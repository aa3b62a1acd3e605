/*
 * Loads one additional info type for the edit modal, behind the update permission. The Id binds
 * from the request on GET, and OnGetAsync passes it to the app service and keeps the result's
 * Value in the bound property, so the form opens filled with the stored record.
 */
using System;
using gardenor.lims.adminpanel.AdditionalInfoType;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.AdditionalInfoType.EditModal;

[Authorize(adminpanelPermissions.AdditionalInfoType.Update)]
public class IndexModel : adminpanelPageModel
{
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public AdditionalInfoTypeDto AdditionalInfoType { get; set; }

    private readonly IAdditionalInfoTypeAppService AdditionalInfoTypeAppService;

    public IndexModel(IAdditionalInfoTypeAppService additionalInfoTypeAppService)
    {
        AdditionalInfoTypeAppService = additionalInfoTypeAppService;
    }

    public async Task OnGetAsync() => AdditionalInfoType =(await AdditionalInfoTypeAppService.GetAsync(Id)).Value;
}
