/*
 * Bundle contributor that swaps the setting management page's Index.js entry for an extension
 * script via ReplaceOne on the bundle's file list.
 */
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;

namespace gardenor.lims.adminpanel.Web.Bundle;

public class SettingsExtensionGlobalScriptContributor : BundleContributor
{
    public override void ConfigureBundle(BundleConfigurationContext context)
    {
        context.Files.ReplaceOne(
            "/Pages/SettingManagement/Index.js",
            "/Pages/SettingManagement/gardenor-extensions.js"
        );
    }
}
