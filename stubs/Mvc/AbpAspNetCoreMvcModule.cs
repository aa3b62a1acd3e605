// Stand-in for ABP's MVC web framework (Volo.Abp.AspNetCore.Mvc and its UI packages): sets up
// Razor Pages with the modules' pre-configured MVC builder actions, JSON localization, permission
// policies and the request pipeline.
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.DataAnnotations;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;
using gardenor.lims.filemanagement.Files;
using Volo.Abp.Application.Services;
using Volo.Abp.AspNetCore.Mvc.ApplicationConfigurations;
using Volo.Abp.AspNetCore.Mvc.Conventions;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Content;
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
        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources.Add<Volo.Abp.Account.Localization.AccountResource>("en").AddVirtualJson("/Localization/Account");
            options.Resources.Add<global::Localization.Resources.AbpUi.AbpUiResource>("en").AddVirtualJson("/Localization/AbpUi");
        });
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
            .AddMvcOptions(o =>
            {
                o.ModelBinderProviders.Insert(0, new RemoteStreamContentModelBinder());
                o.ModelMetadataDetailsProviders.Add(new SuppressChildValidationMetadataProvider(typeof(IRemoteStreamContent)));
            })
            .AddDataAnnotationsLocalization(o => o.DataAnnotationLocalizerProvider = (type, factory) =>
                factory.Create(annotationOptions.AssemblyResources.GetValueOrDefault(type.Assembly) ?? type));
        services.ExecutePreConfiguredActions(mvcBuilder);
    }

    public override void PostConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        services.AddSingleton(new AppServiceEndpoints(AppServiceEndpoints.Discover(services)));
        services.AddSingleton(sp => new PermissionDefinitions(sp.GetRequiredService<Microsoft.AspNetCore.Mvc.ApplicationParts.ApplicationPartManager>()
            .ApplicationParts.OfType<Microsoft.AspNetCore.Mvc.ApplicationParts.AssemblyPart>().Select(p => p.Assembly).Distinct()));

        // Application services get their lazy service provider as ABP's property injection gives it.
        foreach (var descriptor in services.Where(d => d.ImplementationType?.IsSubclassOf(typeof(ApplicationService)) == true).ToList())
        {
            var type = descriptor.ImplementationType;
            services.Replace(ServiceDescriptor.Describe(descriptor.ServiceType, sp =>
            {
                var service = (ApplicationService)ActivatorUtilities.CreateInstance(sp, type);
                service.LazyServiceProvider = sp.GetRequiredService<IAbpLazyServiceProvider>();
                return service;
            }, descriptor.Lifetime));
        }
    }

    /// <summary>
    /// As ABP's exception handling: a UserFriendlyException thrown by a page answers its message,
    /// in ABP's error format to a script, as a plain error page to a browser.
    /// </summary>
    private static async Task ShowUserFriendlyExceptionsAsync(HttpContext http, Func<Task> next)
    {
        try
        {
            await next();
        }
        catch (UserFriendlyException exception) when (!http.Response.HasStarted)
        {
            // Only a UserFriendlyException is answered here, and always with status 400; ABP's
            // exception handling gives business exceptions, this one among them, status 403 by
            // default.
            if (http.Request.Headers.XRequestedWith == "XMLHttpRequest")
            {
                await AppServiceEndpoints.Error(StatusCodes.Status400BadRequest, exception.Message, exception.Details).ExecuteAsync(http);
                return;
            }
            http.Response.StatusCode = StatusCodes.Status400BadRequest;
            http.Response.ContentType = "text/html; charset=utf-8";
            await http.Response.WriteAsync($"<!DOCTYPE html><html><head><title>Error</title><link rel=\"stylesheet\" href=\"/libs/bootstrap/css/bootstrap.min.css\" /></head>" +
                $"<body class=\"p-4\"><div class=\"alert alert-danger\">{System.Net.WebUtility.HtmlEncode(exception.Message)}</div><a href=\"javascript:history.back()\">Back</a></body></html>");
        }
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        var app = context.GetWebApplication();
        var files = context.ServiceProvider.GetRequiredService<IVirtualFileProvider>();
        app.UseStaticFiles();
        app.UseStaticFiles(new StaticFileOptions { FileProvider = files });
        app.Use(ShowUserFriendlyExceptionsAsync);
        app.UseRouting();
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapRazorPages();
        app.Services.GetRequiredService<AppServiceEndpoints>().Map(app);
        ApplicationConfigurationScript.Map(app);
        FilesAppService.MapEndpoint(app);
    }
}

/// <summary>As ABP's: a posted file binds to an IRemoteStreamContent (a form without one leaves it null).</summary>
public class RemoteStreamContentModelBinder : IModelBinderProvider, IModelBinder
{
    /// <summary>
    /// Only a model typed IRemoteStreamContent, or a type that implements it, binds here; ABP's
    /// binder also binds collections of them, such as a List&lt;IRemoteStreamContent&gt; for
    /// several posted files.
    /// </summary>
    public IModelBinder GetBinder(ModelBinderProviderContext context)
        => typeof(IRemoteStreamContent).IsAssignableFrom(context.Metadata.ModelType) ? this : null;

    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        var request = bindingContext.HttpContext.Request;
        var file = request.HasFormContentType ? request.Form.Files.GetFile(bindingContext.ModelName) : null;
        if (file != null)
        {
            bindingContext.Result = ModelBindingResult.Success(new RemoteStreamContent(file.OpenReadStream(), file.FileName, file.ContentType));
        }
        return Task.CompletedTask;
    }
}
