/*
 * Bundle contributor that swaps the roles page's index.js entry for an extension script via
 * ReplaceOne on the bundle's file list.
 */
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;

namespace gardenor.lims.adminpanel.Web.Bundle;

public class RolesExtensionGlobalScriptContributor : BundleContributor
{
    public override void ConfigureBundle(BundleConfigurationContext context)
    {
        context.Files.ReplaceOne(
            "/Pages/identity/roles/index.js",
            "/Pages/Identity/Roles/gardenor-extensions.js"
        );
    }
}
