// Stand-in for ABP's ASP.NET Core hosting glue (Volo.Abp.AspNetCore): adds a module to a
// WebApplicationBuilder and initializes it on the built application.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace Microsoft.AspNetCore.Builder;

public static class AbpWebApplicationExtensions
{
    /// <summary>
    /// Unlike ABP's, which also takes an options action and hands the builder's configuration and
    /// environment on, this stub takes no options.
    /// </summary>
    public static async Task<IAbpApplicationWithExternalServiceProvider> AddApplicationAsync<TModule>(this WebApplicationBuilder builder)
        where TModule : IAbpModule
    {
        builder.Services.AddSingleton(new ApplicationBuilderAccessor());
        return await builder.Services.AddApplicationAsync<TModule>();
    }

    public static async Task InitializeApplicationAsync(this WebApplication app)
    {
        app.Services.GetRequiredService<ApplicationBuilderAccessor>().App = app;
        await app.Services.GetRequiredService<IAbpApplicationWithExternalServiceProvider>().InitializeAsync(app.Services);
    }

    public static WebApplication GetWebApplication(this ApplicationInitializationContext context)
        => context.ServiceProvider.GetRequiredService<ApplicationBuilderAccessor>().App;
}

public class ApplicationBuilderAccessor
{
    public WebApplication App { get; set; }
}
