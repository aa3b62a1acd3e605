// Stand-ins for the module classes that the admin panel's module depends on. The ABP ones set up
// their part of the web framework; the others (shared, questionnaire, AbpExt) only bring the
// stand-in services of their module, registered by convention.
using Microsoft.Extensions.Configuration;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap;
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;
using Volo.Abp.AutoMapper;
using Volo.Abp.Identity.Web;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Basic
{
    [DependsOn(typeof(AbpAspNetCoreMvcModule), typeof(AbpAspNetCoreMvcUiBootstrapModule))]
    public class AbpAspNetCoreMvcUiBasicThemeModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            Configure<AbpBundlingOptions>(options =>
            {
                options.StyleBundles.Configure(BasicThemeBundles.Styles.Global, bundle => bundle.AddFiles(
                    "/libs/bootstrap/css/bootstrap.css",
                    "/libs/@fortawesome/fontawesome-free/css/all.css",
                    "/libs/@fortawesome/fontawesome-free/css/v4-shims.css",
                    "/libs/datatables.net-bs5/css/dataTables.bootstrap5.css",
                    "/libs/select2/css/select2.min.css",
                    "/libs/sweetalert2/sweetalert2.css",
                    "/libs/abp/core/abp.css"));
                options.ScriptBundles.Configure(BasicThemeBundles.Scripts.Global, bundle => bundle.AddFiles(
                    "/libs/jquery/jquery.js",
                    "/libs/bootstrap/js/bootstrap.bundle.js",
                    "/libs/lodash/lodash.min.js",
                    "/libs/luxon/luxon.min.js",
                    "/libs/datatables.net/js/dataTables.min.js",
                    "/libs/datatables.net-bs5/js/dataTables.bootstrap5.js",
                    "/libs/select2/js/select2.min.js",
                    "/libs/sweetalert2/sweetalert2.all.min.js",
                    "/libs/abp/core/abp.js",
                    "/libs/abp/jquery/abp.jquery.js",
                    "/Scripts/abp-glue.js"));
            });
        }
    }
}

namespace Volo.Abp.TenantManagement.Web
{
    /// <summary>The tenants page's script bundle holds the stock script, which the panel replaces.</summary>
    [DependsOn(typeof(AbpAspNetCoreMvcModule))]
    public class AbpTenantManagementWebModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
            => Configure<AbpBundlingOptions>(options => options.ScriptBundles.Configure(typeof(Pages.TenantManagement.Tenants.IndexModel).FullName,
                bundle => bundle.AddFiles("/Pages/TenantManagement/Tenants/Index.js")));
    }
}

namespace Volo.Abp.TenantManagement
{
    public class TenantDto
    {
        public string Name { get; set; }
    }

    public interface ITenantAppService : Volo.Abp.Application.Services.IApplicationService
    {
        Task<Volo.Abp.Application.Dtos.PagedResultDto<TenantDto>> GetListAsync(Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto input);
    }

    /// <summary>The tenants: those with a sign-in server of their own in configuration (AuthServer:Tenants).</summary>
    [Microsoft.AspNetCore.Authorization.Authorize(TenantManagementPermissions.Tenants.Default)]
    public class TenantAppService(IConfiguration configuration) : Volo.Abp.Application.Services.ApplicationService, ITenantAppService
    {
        public Task<Volo.Abp.Application.Dtos.PagedResultDto<TenantDto>> GetListAsync(Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto input)
        {
            // Tenants come from configuration keys rather than a tenant store. input.Sorting is
            // ignored, so they are always sorted by name, unlike ABP's tenant service, which sorts
            // by the given field.
            var tenants = configuration.GetSection("AuthServer:Tenants").GetChildren().Select(x => new TenantDto { Name = x.Key }).OrderBy(x => x.Name).ToList();
            return Task.FromResult(new Volo.Abp.Application.Dtos.PagedResultDto<TenantDto>(tenants.Count, tenants.Skip(input.SkipCount).Take(input.MaxResultCount).ToList()));
        }
    }
}

namespace Volo.Abp.SettingManagement.Web
{
    /// <summary>The settings page's script bundle holds the stock script, which the panel replaces.</summary>
    [DependsOn(typeof(AbpAspNetCoreMvcModule))]
    public class AbpSettingManagementWebModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
            => Configure<AbpBundlingOptions>(options => options.ScriptBundles.Configure(typeof(Pages.SettingManagement.IndexModel).FullName,
                bundle => bundle.AddFiles("/Pages/SettingManagement/Index.js")));
    }
}

namespace gardenor.lims.shared.Web
{
    [DependsOn(typeof(AbpAspNetCoreMvcModule), typeof(AbpIdentityWebModule), typeof(AbpAutoMapperModule))]
    public class sharedWebModule : AbpModule
    {
    }

}

namespace Microsoft.Extensions.Configuration
{
    public static class ConfigurationAuthorizationUrlExtensions
    {
        /// <summary>The sign-in server's URL for a tenant: AuthServer:Tenants:{name}, else AuthServer:Authority.</summary>
        public static string GetTanantAuthorizationUrl(this IConfiguration configuration, ICurrentTenant currentTenant)
            => (currentTenant.Name != null ? configuration[$"AuthServer:Tenants:{currentTenant.Name}"] : null)
               ?? configuration["AuthServer:Authority"];
    }
}

namespace gardenor.lims.questionnaire
{
    public class questionnaireHttpApiModule : AbpModule
    {
    }

    public class questionnaireHttpApiClientModule : AbpModule
    {
    }
}

namespace gardenor.lims.questionnaire.Web
{
    [DependsOn(typeof(AbpAspNetCoreMvcModule))]
    public class questionnaireWebModule : AbpModule
    {
    }
}

namespace AbpExt.BranchAuthority.AspNetCore.Mvc.UI
{
    public class AbpExtBranchAuthorityAspNetCoreMvcUiModule : AbpModule
    {
    }
}

namespace AbpExt.BranchAuthorityManagement.Web
{
    public class BranchAuthorityManagementWebModule : AbpModule
    {
    }
}

namespace AbpExt.TenantIdentityClientConfig.Web
{
    public class AbpExtTenantIdentityClientConfigWebModule : AbpModule
    {
    }
}
