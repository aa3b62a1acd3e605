/*
 * Page model for the announcement list, needing only the default announcement permission.
 */
using Microsoft.AspNetCore.Authorization;

namespace gardenor.lims.adminpanel.Web.Pages.Announcement;

    [Authorize( adminpanelPermissions.Announcement.Default )]
public class IndexModel : adminpanelPageModel
{
    public void OnGet()
    {
                    }
}
