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
        SettingPageCreationContext.Groups.Sort((a, b) => a.Order.CompareTo(b.Order));
    }
}
