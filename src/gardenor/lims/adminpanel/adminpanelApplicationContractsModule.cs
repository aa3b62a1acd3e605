using Volo.Abp.Modularity;

namespace gardenor.lims.adminpanel;

[DependsOn(typeof(adminpanelDomainSharedModule))]
public class adminpanelApplicationContractsModule : AbpModule
{
}
