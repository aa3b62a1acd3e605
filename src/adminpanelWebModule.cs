/*
 * Wires the admin panel web layer into ABP's module system. PreConfigureServices registers the
 * localization resource for data-annotation messages and moves this assembly's MVC application
 * parts to the front. ConfigureServices then adds page authorization conventions, script and style
 * bundles, AutoMapper profiles, embedded virtual files, menu and toolbar contributors, and
 * setting-page contributors. ABP runs every module's PreConfigureServices before any
 * ConfigureServices, so the pre-configured options already exist when MVC and localization are set
 * up.
 */
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Web.Bundle;
using gardenor.lims.adminpanel.Web.Menus;
using gardenor.lims.adminpanel.Web.Settings;
using gardenor.lims.shared.Web;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Configuration;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap;
using Volo.Abp.AspNetCore.Mvc.UI.Bundling;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Basic;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared.Toolbars;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;
using Volo.Abp.Identity.Web;
using Volo.Abp.Modularity;
using Volo.Abp.SettingManagement.Web;
using Volo.Abp.SettingManagement.Web.Pages.SettingManagement;
using Volo.Abp.TenantManagement.Web;
using Volo.Abp.UI.Navigation;
using Volo.Abp.VirtualFileSystem;
using AbpExt.BranchAuthority.AspNetCore.Mvc.UI;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AutoMapper;
using AbpExt.BranchAuthorityManagement.Web;
using AbpExt.TenantIdentityClientConfig.Web;
using gardenor.lims.questionnaire;
using gardenor.lims.questionnaire.Web;

namespace gardenor.lims.adminpanel.Web;

/// <summary>
/// ABP initializes the listed modules before this one, so their services and options exist when
/// this module's configure methods run.
/// </summary>
[DependsOn(
    typeof(sharedWebModule),
    typeof(AbpAspNetCoreMvcUiBasicThemeModule),
    typeof(AbpIdentityWebModule),
    typeof(AbpTenantManagementWebModule),
    typeof(AbpSettingManagementWebModule),
    typeof(AbpAutoMapperModule),
    typeof(AbpExtBranchAuthorityAspNetCoreMvcUiModule),
    typeof(BranchAuthorityManagementWebModule),
    typeof(AbpExtTenantIdentityClientConfigWebModule),
    typeof(questionnaireHttpApiModule),
    typeof(questionnaireHttpApiClientModule),
    typeof(questionnaireWebModule),
    typeof(adminpanelApplicationContractsModule)
)]
public class adminpanelWebModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<AbpMvcDataAnnotationsLocalizationOptions>(options =>
        {
            // Data-annotation attributes in the domain-shared, contracts and web assemblies take
            // their display names and validation messages from adminpanelResource.
            options.AddAssemblyResource(
                typeof(adminpanelResource),
                typeof(adminpanelDomainSharedModule).Assembly,
                typeof(adminpanelApplicationContractsModule).Assembly,
                typeof(adminpanelWebModule).Assembly
            );
        });

        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // This adds the web assembly only when no part for it is registered yet; the move that
            // follows then places its parts first.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(adminpanelWebModule).Assembly);
            MoveApplicationPartsToFront(mvcBuilder, typeof(adminpanelWebModule).Assembly);
        });
    }
    
    

    /// <summary>
    /// Takes every part whose name equals the assembly's simple name out of the list and reinserts
    /// those parts at the start, keeping their relative order. For example, [A, X, B, Y] becomes
    /// [X, Y, A, B] when X and Y come from this assembly. If no part matches, the list stays
    /// unchanged.
    /// </summary>
    private static void MoveApplicationPartsToFront(IMvcBuilder mvcBuilder, System.Reflection.Assembly assembly)
    {
        var applicationParts = mvcBuilder.PartManager.ApplicationParts;
        var assemblyName = assembly.GetName().Name;

        // ToList takes a snapshot, because removing items from applicationParts while enumerating
        // the live query would throw.
        var assemblyParts = applicationParts
            .Where(p => p.Name == assemblyName)
            .ToList();

        foreach (var part in assemblyParts)
        {
            applicationParts.Remove(part);
        }

        for (var i = 0; i < assemblyParts.Count; i++)
        {
            applicationParts.Insert(i, assemblyParts[i]);
        }
    }

    public override void ConfigureServices(
        ServiceConfigurationContext context)
    {
        // Both values are read from the service collection during registration: the environment
        // chooses the bundling mode, and the configuration goes to the menu contributor.
        var hostingEnvironment = context.Services.GetHostingEnvironment();
        var configuration = context.Services.GetConfiguration();

        Configure<RazorPagesOptions>(options =>
        {
            // Each convention requires the named authorization policy for one page, and these
            // policy names are permission names, which ABP resolves as policies.
            options.Conventions.AuthorizePage("/Announcement/Index", "Adminpanel.Announcement");
            options.Conventions.AuthorizePage("/UserManagement/PritavikUsers/Index", "Adminpanel.PritavikUser");
            options.Conventions.AuthorizePage("/UserManagement/Doctors/Index", "Adminpanel.Doctor");
            options.Conventions.AuthorizePage("/UserManagement/Patients/Index", "Adminpanel.Patient");
            options.Conventions.AuthorizePage("/Country/Index", "Adminpanel.Country");
            options.Conventions.AuthorizePage("/AdditionalInfoType/Index", "Adminpanel.AdditionalInfoType");
            options.Conventions.AuthorizePage("/Branch/Index", "Adminpanel.Branch");
        });

        ConfigureBundles(hostingEnvironment);

        Configure<AbpAutoMapperOptions>(options =>
        {
            // Setting includeReferencedAssemblies also scans the assemblies this one references
            // for AutoMapper profiles.
            options.AddMaps<adminpanelWebModule>(includeReferencedAssemblies: true);
        });

        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            // Serves this assembly's embedded resources through ABP's virtual file system.
            options.FileSets.AddEmbedded<adminpanelWebModule>();
        });

        ConfigureNavigationServices(configuration);
        ConfigureSettings();
    }

    private void ConfigureBundles(IWebHostEnvironment hostingEnvironment)
    {
        // Outside Development the mode is forced to BundleAndMinify; in Development the mode
        // already configured is left unchanged.
        if (!hostingEnvironment.IsDevelopment())
        {
            Configure<AbpBundlingOptions>(options => { options.Mode = BundlingMode.BundleAndMinify; });
        }

        Configure<AbpBundlingOptions>(options =>
        {
            options.StyleBundles.Configure(
                BasicThemeBundles.Styles.Global,
                bundle => { bundle.AddFiles("/global-styles.css"); }
            );
            // These bundles are configured by literal name, so the survey files reach only pages
            // that render bundles named ScriptGlobalBundle or StyleGlobalBundle.
            options.ScriptBundles.Configure("ScriptGlobalBundle", bundle =>
            {
                bundle.AddFiles("/libs/survey-jquery/js/survey.jquery.min.js");
            });

            options.StyleBundles.Configure("StyleGlobalBundle", bundle =>
            {
                bundle.AddFiles("/libs/survey-jquery/css/defaultV2.min.css");
            });

            // The roles and users pages get their extension scripts in place of the stock ones.
            options.ScriptBundles.Configure(typeof(Volo.Abp.Identity.Web.Pages.Identity.Roles.IndexModel).FullName,
                bundle => { bundle.AddContributors(typeof(RolesExtensionGlobalScriptContributor)); }
            );

            // A bundle keyed by a page model's full type name is that page's own bundle, so the
            // contributor's scripts load only on that page.
            options.ScriptBundles.Configure(typeof(Volo.Abp.Identity.Web.Pages.Identity.Users.IndexModel).FullName,
                bundle => { bundle.AddContributors(typeof(UsersExtensionGlobalScriptContributor)); }
            );

            // The tenant management page follows the same pattern.
            options.ScriptBundles.Configure(typeof(Volo.Abp.TenantManagement.Web.Pages.TenantManagement.Tenants.IndexModel).FullName,
                bundle => { bundle.AddContributors(typeof(TenantsExtensionGlobalScriptContributor)); }
            );

            // IndexModel here is the setting management page model.
            options.ScriptBundles.Configure(typeof(IndexModel).FullName,
                bundle => { bundle.AddContributors(typeof(SettingsExtensionGlobalScriptContributor)); }
            );
        });
    }

    private void ConfigureSettings()
    {
        // Each contributor is an instance created here, carrying the permissions set in its
        // constructor. The settings page asks every contributor that passes its permission check
        // to add its groups.
        Configure<SettingManagementPageOptions>(options =>
        {
            options.Contributors.Add(new LoginImageSettingPageContributor());
            options.Contributors.Add(new PatientportalSettingPageContributor());
            options.Contributors.Add(new BannerAdSettingPageContributor());
            options.Contributors.Add(new BookingSettingPageContributor());
            options.Contributors.Add(new AutoValidationSettingPageContributor());
            options.Contributors.Add(new RegistrationSettingPageContributor());
            options.Contributors.Add(new PathologySettingPageContributor());
            options.Contributors.Add(new RequestsSettingPageContributor());
            options.Contributors.Add(new CommonSettingPageContributor());
        });
    }

    private void ConfigureNavigationServices(IConfiguration configuration)
    {
        Configure<AbpNavigationOptions>(options =>
        {
            // The menu contributor receives the configuration when it is created; the toolbar
            // contributor takes no arguments.
            options.MenuContributors.Add(new adminpanelMenuContributor(configuration));
        });
        Configure<AbpToolbarOptions>(options =>
        {
            options.Contributors.Add(new adminpanelToolbarContributor());
        });
    }
}
