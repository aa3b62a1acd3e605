// Stand-in for ABP's setting-management web module: page contributors add groups (a view
// component each) to the /SettingManagement page; a contributor's required permissions hide it.
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Authorization.Permissions;

namespace Volo.Abp.SettingManagement.Web.Pages.SettingManagement
{
    public class SettingManagementPageOptions
    {
        public List<ISettingPageContributor> Contributors { get; } = new();
    }

    public interface ISettingPageContributor
    {
        Task ConfigureAsync(SettingPageCreationContext context);
        Task<bool> CheckPermissionsAsync(SettingPageCreationContext context);
    }

    public abstract class SettingPageContributorBase : ISettingPageContributor
    {
        private readonly List<string> _requiredPermissions = new();

        public abstract Task ConfigureAsync(SettingPageCreationContext context);

        /// <summary>
        /// Only the required permissions are checked in this stub; ABP's base class also lets a
        /// contributor require features, and it returns false when one of them is not enabled.
        /// </summary>
        public virtual async Task<bool> CheckPermissionsAsync(SettingPageCreationContext context)
        {
            var checker = context.ServiceProvider.GetRequiredService<IPermissionChecker>();
            foreach (var permission in _requiredPermissions)
            {
                if (!await checker.IsGrantedAsync(permission))
                {
                    return false;
                }
            }
            return true;
        }

        protected void RequiredPermissions(params string[] permissions) => _requiredPermissions.AddRange(permissions);
    }

    public class SettingPageCreationContext(IServiceProvider serviceProvider)
    {
        public IServiceProvider ServiceProvider { get; } = serviceProvider;
        public List<SettingPageGroup> Groups { get; } = new();
    }

    public class SettingPageGroup(string id, string displayName, Type componentType, object parameter = null, int order = 1000)
    {
        public string Id { get; } = id;
        public string DisplayName { get; } = displayName;
        public Type ComponentType { get; } = componentType;
        public object Parameter { get; } = parameter;
        public int Order { get; } = order;
    }
}

namespace Volo.Abp.SettingManagement.Web.Navigation
{
    public static class SettingManagementMenuNames
    {
        public const string GroupName = "SettingManagement";
    }
}

namespace Volo.Abp.TenantManagement
{
    public static class TenantManagementPermissions
    {
        public static class Tenants
        {
            public const string Default = "AbpTenantManagement.Tenants";
        }
    }
}

namespace Volo.Abp.TenantManagement.Web.Navigation
{
    public static class TenantManagementMenuNames
    {
        public const string GroupName = "TenantManagement";
    }
}

namespace Volo.Abp.Identity.Web.Navigation
{
    public static class IdentityMenuNames
    {
        public const string GroupName = "AbpIdentity";
        public const string Roles = GroupName + ".Roles";
        public const string Users = GroupName + ".Users";
    }
}
