/*
 * Adds the module's embedded files to ABP's virtual file system under the gardenor/lims/adminpanel
 * base folder. It then registers adminpanelResource with English as its default culture, reading
 * its texts from the JSON files that file system holds under /Localization/adminpanel.
 */
using gardenor.lims.adminpanel.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace gardenor.lims.adminpanel;

public class adminpanelDomainSharedModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<adminpanelDomainSharedModule>(baseFolder: "gardenor/lims/adminpanel");
        });
        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources.Add<adminpanelResource>("en").AddVirtualJson("/Localization/adminpanel");
        });
    }
}
