// Stand-in for ABP's navigation (Volo.Abp.UI.Navigation) and toolbars: menus built by the
// registered contributors, then cut down to what the current user may see.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;

namespace Volo.Abp.UI.Navigation
{
    public static class StandardMenus
    {
        public const string Main = "Main";
        public const string User = "User";
    }

    public interface IMenuContributor
    {
        Task ConfigureMenuAsync(MenuConfigurationContext context);
    }

    public class AbpNavigationOptions
    {
        public List<IMenuContributor> MenuContributors { get; } = new();
    }

    public interface IHasMenuItems
    {
        ApplicationMenuItemList Items { get; }
    }

    public class ApplicationMenuItemList : List<ApplicationMenuItem>
    {
    }

    /// <summary>
    /// Any name, null or blank included, is accepted here, while ABP's ApplicationMenu checks its
    /// name and throws an ArgumentException for null or whitespace.
    /// </summary>
    public class ApplicationMenu(string name) : IHasMenuItems
    {
        public string Name { get; } = name;
        public ApplicationMenuItemList Items { get; } = new();

        public ApplicationMenu AddItem(ApplicationMenuItem item)
        {
            Items.Add(item);
            return this;
        }
    }

    /// <summary>
    /// Name and display name are taken unchecked here, while ABP's ApplicationMenuItem throws an
    /// ArgumentException when either is null or whitespace.
    /// </summary>
    public class ApplicationMenuItem(string name, string displayName, string url = null, string icon = null, int order = 1000, string target = null) : IHasMenuItems
    {
        public string Name { get; } = name;
        public string DisplayName { get; set; } = displayName;
        public string Url { get; set; } = url;
        public string Icon { get; set; } = icon;
        public int Order { get; set; } = order;
        public string Target { get; set; } = target;
        public bool RequiresAuthentication { get; set; }
        public List<string> RequiredPermissionNames { get; } = new();
        public ApplicationMenuItemList Items { get; } = new();
        public bool IsLeaf => Items.Count == 0;

        public ApplicationMenuItem AddItem(ApplicationMenuItem item)
        {
            Items.Add(item);
            return this;
        }

        public ApplicationMenuItem RequireAuthenticated()
        {
            RequiresAuthentication = true;
            return this;
        }

        public ApplicationMenuItem RequirePermissions(params string[] names)
        {
            RequiredPermissionNames.AddRange(names);
            return this;
        }
    }

    public static class ApplicationMenuExtensions
    {
        public const string AdministrationName = "Abp.Application.Main.Administration";

        public static ApplicationMenuItem GetAdministration(this ApplicationMenu menu)
        {
            var item = menu.Items.FirstOrDefault(i => i.Name == AdministrationName);
            if (item == null)
            {
                menu.AddItem(item = new ApplicationMenuItem(AdministrationName, "Administration", icon: "fa fa-wrench", order: int.MaxValue - 1000));
            }
            return item;
        }

        public static bool TryRemoveMenuItem(this IHasMenuItems menu, string name)
            => menu.Items.RemoveAll(i => i.Name == name) > 0;

        public static IHasMenuItems SetSubItemOrder(this IHasMenuItems menu, string name, int order)
        {
            var item = menu.Items.FirstOrDefault(i => i.Name == name);
            if (item != null)
            {
                item.Order = order;
            }
            return menu;
        }
    }

    public class MenuConfigurationContext(ApplicationMenu menu, IServiceProvider serviceProvider)
    {
        public ApplicationMenu Menu { get; } = menu;
        public IServiceProvider ServiceProvider { get; } = serviceProvider;

        public IStringLocalizer GetLocalizer<T>() => ServiceProvider.GetRequiredService<IStringLocalizerFactory>().Create(typeof(T));
    }

    public interface IMenuManager
    {
        Task<ApplicationMenu> GetAsync(string name);
    }

    public class MenuManager(IOptions<AbpNavigationOptions> options, IServiceProvider serviceProvider, ICurrentUser currentUser, IPermissionChecker permissionChecker)
        : IMenuManager, ITransientDependency
    {
        public async Task<ApplicationMenu> GetAsync(string name)
        {
            var menu = new ApplicationMenu(name);
            var context = new MenuConfigurationContext(menu, serviceProvider);
            foreach (var contributor in options.Value.MenuContributors)
            {
                await contributor.ConfigureMenuAsync(context);
            }
            await FilterAsync(menu);
            return menu;
        }

        // Items the user may not see are dropped; so are groups left with no leaf under them.
        private async Task FilterAsync(IHasMenuItems menu)
        {
            foreach (var item in menu.Items.ToList())
            {
                var visible = !item.RequiresAuthentication || currentUser.IsAuthenticated;
                foreach (var permission in item.RequiredPermissionNames)
                {
                    visible = visible && await permissionChecker.IsGrantedAsync(permission);
                }
                if (visible && !item.IsLeaf)
                {
                    await FilterAsync(item);
                    visible = item.Items.Count > 0;
                }
                else if (visible && item.Url == null)
                {
                    visible = false;
                }
                if (!visible)
                {
                    menu.Items.Remove(item);
                }
            }
            var ordered = menu.Items.OrderBy(i => i.Order).ToList();
            menu.Items.Clear();
            menu.Items.AddRange(ordered);
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Toolbars
{
    public static class StandardToolbars
    {
        public const string Main = "Main";
    }

    public class Toolbar(string name)
    {
        public string Name { get; } = name;
        public List<ToolbarItem> Items { get; } = new();
    }

    public class ToolbarItem(Type componentType, int order = 0)
    {
        public Type ComponentType { get; } = componentType;
        public int Order { get; } = order;
    }

    public interface IToolbarConfigurationContext
    {
        Toolbar Toolbar { get; }
        IServiceProvider ServiceProvider { get; }
    }

    public class ToolbarConfigurationContext(Toolbar toolbar, IServiceProvider serviceProvider) : IToolbarConfigurationContext
    {
        public Toolbar Toolbar { get; } = toolbar;
        public IServiceProvider ServiceProvider { get; } = serviceProvider;
    }

    public interface IToolbarContributor
    {
        Task ConfigureToolbarAsync(IToolbarConfigurationContext context);
    }

    public class AbpToolbarOptions
    {
        public List<IToolbarContributor> Contributors { get; } = new();
    }

    public interface IToolbarManager
    {
        Task<Toolbar> GetAsync(string name);
    }

    public class ToolbarManager(IOptions<AbpToolbarOptions> options, IServiceProvider serviceProvider) : IToolbarManager, ITransientDependency
    {
        public async Task<Toolbar> GetAsync(string name)
        {
            var toolbar = new Toolbar(name);
            foreach (var contributor in options.Value.Contributors)
            {
                await contributor.ConfigureToolbarAsync(new ToolbarConfigurationContext(toolbar, serviceProvider));
            }
            toolbar.Items.Sort((a, b) => a.Order.CompareTo(b.Order));
            return toolbar;
        }
    }
}
