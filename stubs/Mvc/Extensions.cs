// Stand-in for extension methods of ABP's ASP.NET Core packages that the module calls.
using System.Reflection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ApplicationParts;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpAspNetCoreServiceCollectionExtensions
    {
        /// <summary>
        /// With no IWebHostEnvironment registered, First throws here; ABP's version returns an
        /// empty development environment instead.
        /// </summary>
        public static IWebHostEnvironment GetHostingEnvironment(this IServiceCollection services)
            => (IWebHostEnvironment)services.First(d => d.ServiceType == typeof(IWebHostEnvironment)).ImplementationInstance;

        public static IMvcBuilder AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (mvcBuilder.PartManager.ApplicationParts.All(p => p.Name != assembly.GetName().Name))
            {
                mvcBuilder.PartManager.ApplicationParts.Add(new AssemblyPart(assembly));
            }
            return mvcBuilder;
        }
    }
}

namespace Microsoft.AspNetCore.Authorization
{
    public static class AbpAuthorizationServiceExtensions
    {
        /// <summary>Whether the current user is granted the named policy (a permission).</summary>
        public static async Task<bool> IsGrantedAsync(this IAuthorizationService authorizationService, string policyName)
        {
            var user = ((AbpAuthorizationService)authorizationService).HttpContextAccessor.HttpContext?.User;
            return user != null && (await authorizationService.AuthorizeAsync(user, policyName)).Succeeded;
        }
    }

    public class AbpAuthorizationService(
        IHttpContextAccessor httpContextAccessor,
        IAuthorizationPolicyProvider policyProvider,
        IAuthorizationHandlerProvider handlers,
        Microsoft.Extensions.Logging.ILogger<DefaultAuthorizationService> logger,
        IAuthorizationHandlerContextFactory contextFactory,
        IAuthorizationEvaluator evaluator,
        Microsoft.Extensions.Options.IOptions<AuthorizationOptions> options)
        : DefaultAuthorizationService(policyProvider, handlers, logger, contextFactory, evaluator, options)
    {
        public IHttpContextAccessor HttpContextAccessor { get; } = httpContextAccessor;
    }
}
