/*
 * Bundle contributor that swaps the tenants page's Index.js entry for an extension script via
 * ReplaceOne on the bundle's file list.
 */
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;

namespace gardenor.lims.adminpanel.Web.Bundle;

public class TenantsExtensionGlobalScriptContributor : BundleContributor
{
    public override void ConfigureBundle(BundleConfigurationContext context)
    {
        context.Files.ReplaceOne(
            "/Pages/TenantManagement/Tenants/Index.js",
            "/Pages/TenantManagement/Tenants/gardenor-extensions.js"
        );
    }
}
