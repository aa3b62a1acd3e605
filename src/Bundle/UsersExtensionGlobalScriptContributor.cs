/*
 * Swaps one script in an ABP bundle so the extension script is served where the users page script
 * was listed.
 */
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;

namespace gardenor.lims.adminpanel.Web.Bundle
{
    public class UsersExtensionGlobalScriptContributor : BundleContributor
    {
        public override void ConfigureBundle(BundleConfigurationContext context)
        {
            // ReplaceOne puts the new file where the matched entry was, so the bundle keeps its
            // script order.
            context.Files.ReplaceOne(
                new BundleFile("/Pages/identity/users/index.js"),
                new BundleFile("/Pages/Identity/Users/gardenor-extensions.js")
            );
        }
   }
}
