// Stand-in for ABP's MVC web framework (Volo.Abp.AspNetCore.Mvc and its UI packages): sets up
// Razor Pages with the modules' pre-configured MVC builder actions, JSON localization, permission
// policies and the request pipeline.
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.DataAnnotations;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.AspNetCore.Mvc;

public class AbpAspNetCoreMvcModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        Configure<AbpVirtualFileSystemOptions>(options => options.FileSets.AddEmbedded<AbpAspNetCoreMvcModule>());
        Configure<AbpLocalizationOptions>(options => options.Resources.Add<Volo.Abp.Account.Localization.AccountResource>("en").AddVirtualJson("/Localization/Account"));
        services.AddHttpContextAccessor();
        services.AddLocalization();
        services.Replace(ServiceDescriptor.Singleton<IStringLocalizerFactory, JsonStringLocalizerFactory>());
        services.AddSingleton<IVirtualFileProvider, VirtualFileProvider>();
        services.AddSingleton<IAuthorizationPolicyProvider, PermissionPolicyProvider>();
        services.AddSingleton<IAuthorizationHandler, PermissionRequirementHandler>();
        services.AddTransient<IPermissionChecker, PermissionChecker>();
        services.AddTransient<IAuthorizationService, AbpAuthorizationService>();

        var annotationOptions = new AbpMvcDataAnnotationsLocalizationOptions();
        services.ExecutePreConfiguredActions(annotationOptions);
        var mvcBuilder = services.AddRazorPages()
            .AddViewLocalization()
            .AddDataAnnotationsLocalization(o => o.DataAnnotationLocalizerProvider = (type, factory) =>
                factory.Create(annotationOptions.AssemblyResources.GetValueOrDefault(type.Assembly) ?? type));
        services.AddControllers();
        services.ExecutePreConfiguredActions(mvcBuilder);
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        var app = context.GetWebApplication();
        var files = context.ServiceProvider.GetRequiredService<IVirtualFileProvider>();
        app.UseStaticFiles();
        app.UseStaticFiles(new StaticFileOptions { FileProvider = files });
        app.UseRouting();
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapRazorPages();
        app.MapControllers();
    }
}
