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
    public const string SystemDefault = "System Default";

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var connectionString = context.Services.GetConfiguration().GetConnectionString("Default");
        context.Services.AddDbContext<adminpanelDbContext>(options => options.UseSqlite(connectionString));
    }

    public override async Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<adminpanelDbContext>();
        await db.Database.EnsureCreatedAsync();
        // The service create modal adds every new service to these two by name.
        if (!await db.MainPriceLists.AnyAsync(x => x.Name == SystemDefault))
        {
            db.MainPriceLists.Add(new MainPriceList.MainPriceList { Id = Guid.NewGuid(), Name = SystemDefault });
        }
        if (!await db.CoveragePlans.AnyAsync(x => x.Name == SystemDefault))
        {
            db.CoveragePlans.Add(new CoveragePlan.CoveragePlan { Id = Guid.NewGuid(), Name = SystemDefault });
        }
        await db.SaveChangesAsync();
    }
}
