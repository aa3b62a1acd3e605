/*
 * Page model for the additional info type create modal; it loads nothing and needs the create
 * permission.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Web.Pages.AdditionalInfoType.CreateModal;

[Authorize(adminpanelPermissions.AdditionalInfoType.Create)]
public class IndexModel : adminpanelPageModel
{
    


    public IndexModel()
    {
    }

    public void OnGet()
    {
        
    }
}
