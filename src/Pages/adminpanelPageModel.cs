/*
 * Base for the admin panel's page models; it points inherited localization at adminpanelResource
 * for all derived pages.
 */
using gardenor.lims.adminpanel.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace gardenor.lims.adminpanel.Web.Pages;

public abstract class adminpanelPageModel : AbpPageModel
{
    protected adminpanelPageModel()
    {
        LocalizationResourceType = typeof(adminpanelResource);
    }
}
