// Stand-in for ABP's application configuration script: the policies granted to the current user
// and the localization texts, for abp.js. The known permissions are the policy names of the
// [Authorize] attributes and the constants of the *Permissions classes in the loaded assemblies.
using System.Reflection;
using System.Text.Json;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Volo.Abp.AspNetCore.Mvc.Conventions;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Localization;

namespace Volo.Abp.AspNetCore.Mvc.ApplicationConfigurations;

public class PermissionDefinitions
{
    public IReadOnlyList<string> Names { get; }

    public PermissionDefinitions(IEnumerable<Assembly> assemblies)
    {
        var names = new SortedSet<string>();
        foreach (var type in assemblies.SelectMany(a => a.GetTypes()))
        {
            foreach (var member in new MemberInfo[] { type }.Concat(type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
            {
                foreach (var attribute in member.GetCustomAttributes<AuthorizeAttribute>(false).Where(a => a.Policy != null))
                {
                    names.Add(attribute.Policy);
                }
            }
            if (type.FullName!.Split('+')[0].EndsWith("Permissions"))
            {
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(string) && f.Name != "GroupName"))
                {
                    names.Add((string)field.GetRawConstantValue()!);
                }
            }
        }
        Names = names.ToList();
    }
}

public static class ApplicationConfigurationScript
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/Abp/ApplicationConfigurationScript", (HttpContext http, PermissionDefinitions permissions, IStringLocalizerFactory localizers) =>
        {
            var granted = permissions.Names.Concat(http.User.FindAll(AbpPermissionClaims.Permission).Select(c => c.Value))
                .Where(http.User.IsGranted)
                .Distinct()
                .ToDictionary(n => n, _ => true);
            var resources = ((JsonStringLocalizerFactory)localizers).GetAllTexts()
                .ToDictionary(r => ResourceName(r.Key), r => new { texts = r.Value, baseResources = Array.Empty<string>() });
            var json = AppServiceEndpoints.JsonOptions;
            // This stub sets only policies and localization, with defaultResourceName fixed and
            // baseResources always empty; ABP's script also fills abp.currentUser, settings and
            // features, and it gives each resource's real base resources and the configured
            // default resource.
            var script = "(function () {\n" +
                         $"  abp.auth.grantedPolicies = {JsonSerializer.Serialize(granted, json)};\n" +
                         $"  abp.localization.resources = {JsonSerializer.Serialize(resources, json)};\n" +
                         "  abp.localization.defaultResourceName = 'adminpanel';\n" +
                         "  abp.event.trigger('abp.configurationInitialized');\n" +
                         "})();\n";
            return Results.Content(script, "application/javascript");
        });
    }

    /// <summary>A resource's name is its type name without the "Resource" suffix, as the scripts ask for it.</summary>
    private static string ResourceName(string typeName) => typeName.EndsWith("Resource") ? typeName[..^"Resource".Length] : typeName;
}
