/*
 * Page model for the branch list, needing the default branch permission.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Branch;

[Authorize(adminpanelPermissions.Branch.Default)]
public class IndexModel : adminpanelPageModel
{
    public void OnGet() {}
}
