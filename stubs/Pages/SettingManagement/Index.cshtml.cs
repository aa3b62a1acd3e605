// Stand-in for ABP's setting-management page: runs the registered contributors and shows their groups.
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Options;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Volo.Abp.SettingManagement.Web.Pages.SettingManagement;

[Authorize]
public class IndexModel(IOptions<SettingManagementPageOptions> options) : AbpPageModel
{
    public SettingPageCreationContext SettingPageCreationContext { get; private set; }

    public async Task OnGetAsync()
    {
        SettingPageCreationContext = new SettingPageCreationContext(HttpContext.RequestServices);
        foreach (var contributor in options.Value.Contributors)
        {
            if (await contributor.CheckPermissionsAsync(SettingPageCreationContext))
            {
                await contributor.ConfigureAsync(SettingPageCreationContext);
            }
        }
        // A stable ordering: groups of one order keep the contributors' order.
        var ordered = SettingPageCreationContext.Groups.OrderBy(g => g.Order).ToList();
        SettingPageCreationContext.Groups.Clear();
        SettingPageCreationContext.Groups.AddRange(ordered);
    }
}
