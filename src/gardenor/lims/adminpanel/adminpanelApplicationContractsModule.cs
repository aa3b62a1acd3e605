using gardenor.lims.adminpanel.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace gardenor.lims.adminpanel;

/// <summary>
/// The module's application layer: its services are registered by convention from this assembly;
/// this class adds their storage and creates it at start.
/// </summary>
[DependsOn(typeof(adminpanelDomainSharedModule))]
public class adminpanelApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var connectionString = context.Services.GetConfiguration().GetConnectionString("Default");
        context.Services.AddDbContext<adminpanelDbContext>(options => options.UseSqlite(connectionString));
    }

    public override async Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        await scope.ServiceProvider.GetRequiredService<adminpanelDbContext>().Database.EnsureCreatedAsync();
    }
}
