// Stand-in for ABP's permission system: every named policy is a permission; the "admin" role
// holds all of them, other roles those in their "Permission" role claims.
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;

namespace Volo.Abp.Authorization.Permissions
{
    public static class AbpPermissionClaims
    {
        public const string Permission = "Permission";
        public const string AdminRole = "admin";

        public static bool IsGranted(this ClaimsPrincipal user, string permission)
            => user?.Identity?.IsAuthenticated == true
               && (user.IsInRole(AdminRole) || user.HasClaim(Permission, permission));
    }

    public interface IPermissionChecker
    {
        Task<bool> IsGrantedAsync(string name);
    }

    public class PermissionChecker(IHttpContextAccessor httpContextAccessor) : IPermissionChecker
    {
        public Task<bool> IsGrantedAsync(string name) => Task.FromResult(httpContextAccessor.HttpContext?.User.IsGranted(name) == true);
    }

    public class PermissionRequirement(string permissionName) : IAuthorizationRequirement
    {
        public string PermissionName { get; } = permissionName;
    }

    public class PermissionRequirementHandler : AuthorizationHandler<PermissionRequirement>
    {
        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, PermissionRequirement requirement)
        {
            if (context.User.IsGranted(requirement.PermissionName))
            {
                context.Succeed(requirement);
            }
            return Task.CompletedTask;
        }
    }

    public class PermissionPolicyProvider(IOptions<AuthorizationOptions> options) : DefaultAuthorizationPolicyProvider(options)
    {
        /// <summary>
        /// Every unknown policy name becomes a permission requirement here, while ABP builds a
        /// policy only for a defined permission and returns null otherwise.
        /// </summary>
        public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName)
        {
            return await base.GetPolicyAsync(policyName)
                   ?? new AuthorizationPolicyBuilder().AddRequirements(new PermissionRequirement(policyName)).Build();
        }
    }
}

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        bool IsAuthenticated { get; }
        Guid? Id { get; }
        string UserName { get; }
    }

    public class CurrentUser(IHttpContextAccessor httpContextAccessor) : ICurrentUser, Volo.Abp.DependencyInjection.ITransientDependency
    {
        private ClaimsPrincipal User => httpContextAccessor.HttpContext?.User;
        public bool IsAuthenticated => User?.Identity?.IsAuthenticated == true;
        public Guid? Id => Guid.TryParse(User?.FindFirstValue(ClaimTypes.NameIdentifier), out var id) ? id : null;
        public string UserName => IsAuthenticated ? User.Identity.Name : null;
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface ICurrentTenant
    {
        Guid? Id { get; }
        string Name { get; }
    }

    /// <summary>The panel runs as the host: no tenant is resolved from a request.</summary>
    public class CurrentTenant : ICurrentTenant, Volo.Abp.DependencyInjection.ITransientDependency
    {
        public Guid? Id => null;
        public string Name => null;
    }
}
