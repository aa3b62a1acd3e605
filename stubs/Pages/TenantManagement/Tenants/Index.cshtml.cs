// Stand-in for ABP's tenant-management page; the panel runs as the host only.
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Volo.Abp.TenantManagement.Web.Pages.TenantManagement.Tenants;

[Authorize(TenantManagementPermissions.Tenants.Default)]
public class IndexModel : AbpPageModel
{
    public void OnGet()
    {
    }
}
