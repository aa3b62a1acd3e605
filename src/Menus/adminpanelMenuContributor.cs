/*
 * Builds the admin panel's navigation menus. The main menu gets four top-level groups: Admin, User
 * Management, Finance and Configurations. Each child in these groups links to a page and carries a
 * permission requirement. The user menu is rebuilt with only a My Account link and a Logout link.
 * ConfigureMenuAsync is the single entry point and dispatches on the menu name to one of two
 * private builders. Main-menu labels come from the adminpanel localization resource, while the My
 * Account label comes from the account module's resource.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using gardenor.lims.adminpanel.Localization;
using Volo.Abp.Identity;
using Volo.Abp.Identity.Web.Navigation;
using Volo.Abp.DependencyInjection;
using Volo.Abp.TenantManagement;
using Volo.Abp.TenantManagement.Web.Navigation;
using Volo.Abp.SettingManagement.Web.Navigation;
using Volo.Abp.UI.Navigation;
using System;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Account.Localization;

namespace gardenor.lims.adminpanel.Web.Menus;

/// <summary>
/// ABP's dependency registration picks this up as a transient service, so a new instance is created
/// each time one is resolved. Apart from the injected configuration it holds no state between
/// calls.
/// </summary>
public class adminpanelMenuContributor : IMenuContributor, ITransientDependency
{
    /// <summary>
    /// Read only by ConfigureUserMenuAsync, to work out the tenant's authorization server address.
    /// </summary>
    private readonly IConfiguration _configuration;
    public adminpanelMenuContributor(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    /// <summary>
    /// The framework calls this once for each menu being built; the context carries the menu, the
    /// request's service provider and the localizers.
    /// </summary>
    public async Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        // Names are compared exactly, so any menu other than the standard Main and User menus
        // matches neither branch and is left as it was.
        if (context.Menu.Name == StandardMenus.Main)
        {
            await ConfigureMainMenuAsync(context);
        }
        else if (context.Menu.Name == StandardMenus.User)
        {
            await ConfigureUserMenuAsync(context);
        }
    }

    /// <summary>
    /// Reshapes the main menu. The stock Administration groups are removed, and their pages are
    /// re-added, together with the application's own pages, under new top-level items. Each child
    /// item sets order 1000 and names a permission; all but the Users child under Admin also call
    /// RequireAuthenticated.
    /// </summary>
    private async Task ConfigureMainMenuAsync(MenuConfigurationContext context)
    {
        // Localizer for the adminpanel resource, so keys such as Menu:Header:Admin resolve to text
        // for the current culture; a key with no translation is shown as the key itself.
        var l = context.GetLocalizer<adminpanelResource>();

        // Entries with these same names are added under the new Admin item below, so the groups
        // are taken out of Administration first. TryRemoveMenuItem does not fail when a group is
        // absent.
        context.Menu.GetAdministration().TryRemoveMenuItem(SettingManagementMenuNames.GroupName);
        context.Menu.GetAdministration().TryRemoveMenuItem(TenantManagementMenuNames.GroupName);
        context.Menu.GetAdministration().TryRemoveMenuItem(IdentityMenuNames.GroupName);

        // This reference is used only at the end of the method. The items built below are added to
        // context.Menu directly, so they appear as top-level entries beside Administration rather
        // than inside it.
        var administration = context.Menu.GetAdministration();

        // Add Admin menu
        context.Menu.AddItem(
            new ApplicationMenuItem(
                adminpanelMenus.Admin,
                l["Menu:Header:Admin"],
                icon: "fa fa-wrench"
            )
            .AddItem(
                new ApplicationMenuItem(
                     SettingManagementMenuNames.GroupName,
                     l["Menu:SettingManagement"],
                     "/SettingManagement",
                     icon: "fa fa-globe",
                     order: 1000
                 ).RequireAuthenticated().RequirePermissions("Adminpanel.ShowSettingsMenuItem")
            )
            .AddItem(
                new ApplicationMenuItem(
                    TenantManagementMenuNames.GroupName,
                     l["Menu:Tenants"],
                    "/TenantManagement/Tenants/",
                    icon: "fa fa-globe",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions(TenantManagementPermissions.Tenants.Default))
             .AddItem(
                new ApplicationMenuItem(
                     IdentityMenuNames.Users,
                     l["Menu:Users"],
                     "/Identity/Users",
                     icon: "fa fa-globe",
                     order: 1000
                 ).RequirePermissions(IdentityPermissions.Users.Default))
                );

        // Add Users management menu
        context.Menu.AddItem(
            new ApplicationMenuItem(
                adminpanelMenus.UserManagement,
                l["Menu:UserManagement"],
                icon: "icofont icofont-users"
            )
            .AddItem(
                new ApplicationMenuItem(
                     IdentityMenuNames.Roles,
                     l["Menu:Roles"],
                     "/Identity/Roles",
                     icon: "fa fa-globe",
                     order: 1000
                 ).RequireAuthenticated().RequirePermissions(IdentityPermissions.Roles.Default))
            .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.PritavikUser,
                    l["Menu:PritavikUsers"],
                    "/UserManagement/PritavikUser",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.PritavikUser"))
            .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Doctor,
                    l["Menu:Doctors"],
                    "/UserManagement/Doctor",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Doctor"))
            .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Patient,
                    l["Menu:Patients"],
                    "/UserManagement/Patient",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Patient.GetList"))
            .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Phlebotomist,
                    l["Menu:Phlebotomists"],
                    "/Phlebotomist",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Phlebotomist"))
        );

        // Every child uses order 1000, so the ties between them are left to the framework.
        context.Menu.AddItem(
            new ApplicationMenuItem(
                adminpanelMenus.Finance,
                l["Menu:FinanceModule"],
                icon: "fa fa-money"
            )
            .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.MainPriceList,
                    l["Menu:MainPriceLists"],
                    "/MainPriceList",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.MainPriceList"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.InsuranceProvider,
                    l["Menu:InsuranceProvider"],
                    "/InsuranceProvider",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.InsuranceProvider"))
        );

        // Add Configurations menu
        context.Menu.AddItem(
             new ApplicationMenuItem(
                 adminpanelMenus.Configurations,
                l["Menu:Configurations"],
                icon: "fa fa-cog"
            )
            .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.AdditionalInfoType,
                    l["Menu:AdditionalInfoTypes"],
                    "/AdditionalInfoType",
                    icon: "fa fa-address-book",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.AdditionalInfoType"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Branch,
                     l["Menu:Branches"],
                    "/Branch",
                    icon: "fa fa-building-o",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Branch"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Countries,
                    l["Menu:Countries"],
                    "/Country",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Country"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Currency,
                    l["Menu:Currency"],
                    "/Currency",
                    icon: "fa fa-usd",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Currency"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.IdentityType,
                    l["Menu:IdentityType"],
                    "/IdentityType",
                    icon: "fa fa-id-card",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.IdentityType"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Nationality,
                    l["Menu:Nationality"],
                    "/Nationality",
                    icon: "fa fa-flag",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Nationality"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.OffersAndAnnouncements,
                    l["Menu:OffersAndAnnouncements"],
                    "/Announcement",
                    icon: "fa fa-bullhorn",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Announcement"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Organization,
                    l["Menu:Organizations"],
                    "/Organization",
                    icon: "fa fa-building",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Organization"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.ProviderCategory,
                    l["Menu:ProviderCategory"],
                    "/ProviderCategory",
                    icon: "fa fa-list",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.ProviderCategory"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Service,
                    l["Menu:Services"],
                    "/Service",
                    icon: "fa fa-flask",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Service"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Specialty,
                    l["Menu:Specialties"],
                    "/Specialty",
                    icon: "fa fa-user-md",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Specialty"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Tag,
                    l["Menu:Tags"],
                    "/Tag",
                    icon: "fa fa-tag",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Tag"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.Title,
                    l["Menu:Titles"],
                    "/Title",
                    icon: "fa fa-tag",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.Title"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.PatientLocation,
                    l["Menu:PatientLocations"],
                    "/PatientLocation",
                    icon: "fa fa-tag",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.PatientLocation"))
                .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.RefundReason,
                    l["Menu:RefundReasons"],
                    "/RefundReason",
                    icon: "fa fa-tag",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.RefundReason"))
                    .AddItem(
                new ApplicationMenuItem(
                    adminpanelMenus.ReferringFacility,
                    l["Menu:ReferringFacility"],
                    "/ReferringFacility",
                    order: 1000
                ).RequireAuthenticated().RequirePermissions("Adminpanel.ReferringFacility"))
        );

        // These orders are set on the Administration item held in administration, not on the Admin
        // item built above. The setting, tenant and user entries under Admin therefore keep the
        // order 1000 they were created with.
        administration.SetSubItemOrder(TenantManagementMenuNames.GroupName, 1);
        administration.SetSubItemOrder(IdentityMenuNames.GroupName, 2);
        administration.SetSubItemOrder(SettingManagementMenuNames.GroupName, 3);
    }

    /// <summary>
    /// Replaces whatever the User menu held with two items, each shown only to authenticated users.
    /// The account page is an absolute link built from the tenant's authorization server address
    /// and opens in a new browser tab, while logout uses this application's relative
    /// /Account/Logout path.
    /// </summary>
    private async Task ConfigureUserMenuAsync(MenuConfigurationContext context)
    {
        var l = context.GetLocalizer<adminpanelResource>();
        var accountStringLocalizer = context.GetLocalizer<AccountResource>();

        // Clearing first removes items that any earlier contributor placed in this menu, so the
        // two items below make up the whole menu unless a contributor that runs later adds more.
        context.Menu.Items.Clear();
        // The tenant is resolved from the request's service provider on each call, so the link
        // follows whichever tenant is current when the menu is built.
        var currentTenant = context.ServiceProvider.GetRequiredService<Volo.Abp.MultiTenancy.ICurrentTenant>();
        var authServerUrl = _configuration.GetTanantAuthorizationUrl(currentTenant);

        // EnsureEndsWith('/') appends a slash only when one is missing, so a base of auth and a
        // base of auth/ both become auth/Account/Manage. No order is given, so this item takes the
        // default order.
        context.Menu.AddItem(
            new ApplicationMenuItem(
                "Account.Manage",
                accountStringLocalizer["MyAccount"],
                $"{authServerUrl.EnsureEndsWith('/')}Account/Manage",
                icon: "fa fa-cog",
                target: "_blank"
            ).RequireAuthenticated());
        // The order int.MaxValue - 1000, which is 2147482647, places Logout after any item with a
        // lower order, such as My Account at the default. It still leaves headroom below
        // int.MaxValue for an item meant to sort after it.
        context.Menu.AddItem(
             new ApplicationMenuItem(
                 "Account.Logout",
                 l["Logout"],
                 "/Account/Logout",
                 icon: "fa fa-power-off",
                 order: int.MaxValue - 1000
             ).RequireAuthenticated());
    }
}
