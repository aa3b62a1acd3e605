/*
 * Adds a login link to the main toolbar for anonymous visitors and leaves other toolbars, and the
 * toolbar for signed-in users, unchanged.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Toolbars;
using gardenor.lims.adminpanel.Web.Components.Toolbar.LoginLink;
using Volo.Abp.Users;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Web.Menus;

public class adminpanelToolbarContributor : IToolbarContributor
{
    public virtual Task ConfigureToolbarAsync(IToolbarConfigurationContext context)
    {
        if (context.Toolbar.Name != StandardToolbars.Main)
        {
            return Task.CompletedTask;
        }

        // The current user is resolved on each call, so the check reflects the request being
        // rendered.
        if (!context.ServiceProvider.GetRequiredService<ICurrentUser>().IsAuthenticated)
        {
            context.Toolbar.Items.Add(new ToolbarItem(typeof(LoginLinkViewComponent)));
        }

        return Task.CompletedTask;
    }
}
