/*
 * Page model for the additional info type list, needing only the default permission.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.AdditionalInfoType;

[Authorize(adminpanelPermissions.AdditionalInfoType.Default)]
public class IndexModel : adminpanelPageModel
{
    public void OnGet() {}
}
