// Stand-in for the sign-in server (OIDC) and ABP's Identity module: ASP.NET Core Identity on its
// own SQLite database, cookie sign-in, an "oidc" scheme whose challenge leads to the local
// /Account/Login page, the admin user and role seeded from configuration, and the script bundles of
// the users and roles pages with their stock scripts (which the panel replaces).
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Modularity;

namespace Volo.Abp.Identity.Web
{
    [DependsOn(typeof(AbpAspNetCoreMvcModule))]
    public class AbpIdentityWebModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var configuration = context.Services.GetConfiguration();
            context.Services.AddDbContext<IdentityStoreDbContext>(o => o.UseSqlite(configuration.GetConnectionString("AbpIdentity")));
            context.Services.AddIdentity<IdentityUser, IdentityRole>(o =>
                {
                    // Passwords need no non-alphanumeric character here, unlike ASP.NET Core
                    // Identity's default, which requires one.
                    o.Password.RequireNonAlphanumeric = false;
                    o.User.RequireUniqueEmail = false;
                })
                .AddEntityFrameworkStores<IdentityStoreDbContext>()
                .AddDefaultTokenProviders();
            Configure<Volo.Abp.AspNetCore.Mvc.UI.Bundling.AbpBundlingOptions>(options =>
            {
                options.ScriptBundles.Configure(typeof(Pages.Identity.Users.IndexModel).FullName, bundle => bundle.AddFiles("/Pages/identity/users/index.js"));
                options.ScriptBundles.Configure(typeof(Pages.Identity.Roles.IndexModel).FullName, bundle => bundle.AddFiles("/Pages/identity/roles/index.js"));
            });
            context.Services.AddAuthentication(o => o.DefaultChallengeScheme = OidcChallengeHandler.SchemeName)
                .AddScheme<AuthenticationSchemeOptions, OidcChallengeHandler>(OidcChallengeHandler.SchemeName, null);
            context.Services.ConfigureApplicationCookie(o =>
            {
                o.LoginPath = "/Account/Login";
                // ASP.NET Core's cookie handler by default redirects a denied request to an
                // access-denied page; here the request only gets status 403.
                o.Events.OnRedirectToAccessDenied = c =>
                {
                    c.Response.StatusCode = StatusCodes.Status403Forbidden;
                    return Task.CompletedTask;
                };
            });
        }

        public override async Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
        {
            using var scope = context.ServiceProvider.CreateScope();
            await scope.ServiceProvider.GetRequiredService<IdentityStoreDbContext>().Database.EnsureCreatedAsync();
            var configuration = scope.ServiceProvider.GetRequiredService<IConfiguration>();
            var roles = scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole>>();
            var users = scope.ServiceProvider.GetRequiredService<UserManager<IdentityUser>>();
            if (!await roles.RoleExistsAsync(AbpPermissionClaims.AdminRole))
            {
                await roles.CreateAsync(new IdentityRole(AbpPermissionClaims.AdminRole));
            }
            var userName = configuration["Identity:Admin:UserName"] ?? "admin";
            if (await users.FindByNameAsync(userName) == null)
            {
                var admin = new IdentityUser(userName) { Email = configuration["Identity:Admin:Email"] };
                var created = await users.CreateAsync(admin, configuration["Identity:Admin:Password"]);
                if (!created.Succeeded)
                {
                    throw new AbpException("Admin user not seeded: " + string.Join(" ", created.Errors.Select(e => e.Description)));
                }
                await users.AddToRoleAsync(admin, AbpPermissionClaims.AdminRole);
            }
        }
    }

    public class IdentityStoreDbContext(DbContextOptions<IdentityStoreDbContext> options) : IdentityDbContext<IdentityUser, IdentityRole, string>(options)
    {
        /// <summary>The branch-authority stand-in's roles of users at branches.</summary>
        public DbSet<AbpExt.BranchAuthority.UserBranchRole> UserBranchRoles => Set<AbpExt.BranchAuthority.UserBranchRole>();
    }

    /// <summary>The "oidc" scheme: a challenge sends the browser to the local sign-in page (an API call gets 401).</summary>
    public class OidcChallengeHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
        : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
    {
        public const string SchemeName = "oidc";

        /// <summary>
        /// This scheme never signs anyone in, unlike the OpenID Connect handler, which
        /// authenticates from the sign-in server's callback. The user comes only from the Identity
        /// cookie.
        /// </summary>
        protected override Task<AuthenticateResult> HandleAuthenticateAsync() => Task.FromResult(AuthenticateResult.NoResult());

        protected override Task HandleChallengeAsync(AuthenticationProperties properties)
        {
            if (Request.Path.StartsWithSegments("/api") || Request.Headers.XRequestedWith == "XMLHttpRequest")
            {
                Response.StatusCode = StatusCodes.Status401Unauthorized;
                return Task.CompletedTask;
            }
            var returnUrl = properties?.RedirectUri ?? Request.PathBase + Request.Path + Request.QueryString;
            Response.Redirect("/Account/Login?ReturnUrl=" + Uri.EscapeDataString(returnUrl));
            return Task.CompletedTask;
        }
    }
}
