/*
 * Hosts the real program in memory for each test class and points both databases, the file store
 * and the settings file into a temporary folder owned by that factory instance. The folder is
 * deleted on disposal. Tests get cookie-keeping clients and sign them in through the login form.
 * Roles and users are created directly through the Identity managers. After that, tests talk to
 * the app the way its pages do: JSON posts to the /api/app routes, or multipart modal posts that
 * carry the antiforgery token scraped from the page just fetched.
 */
using System.Net;
using System.Security.Claims;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>Starts the real program in-process on fresh SQLite databases in a temporary folder.</summary>
public class AdminPanelFactory : WebApplicationFactory<Program>
{
    /// <summary>
    /// Made once per factory instance, and xUnit builds one per class using it as a class fixture,
    /// so each such class starts on empty databases that its tests then share.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("adminpanel-tests").FullName;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={_folder}/adminpanel.db");
        builder.UseSetting("ConnectionStrings:AbpIdentity", $"Data Source={_folder}/identity.db");
        builder.UseSetting("FileManagement:Folder", $"{_folder}/files");
        builder.UseSetting("Settings:StandInFile", $"{_folder}/module-settings.json");
    }

    /// <summary>
    /// Cookies are kept so the antiforgery cookie from a fetched form and the sign-in cookie go
    /// along with later requests.
    /// </summary>
    public HttpClient AnonymousClient() => CreateClient(new WebApplicationFactoryClientOptions { HandleCookies = true });

    /// <summary>A client signed in through the stand-in sign-in page.</summary>
    public async Task<HttpClient> SignedInClientAsync(string userName = "admin", string password = "1q2w3E*")
    {
        var client = AnonymousClient();
        var response = await SignInAsync(client, userName, password);
        // A 200 status alone is not taken as success; the returned page must also contain no
        // alert-danger element.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.DoesNotContain("alert-danger", await response.Content.ReadAsStringAsync());
        return client;
    }

    /// <summary>A role holding the permissions, given to the users (made with the password Secret123! where missing); answers its id.</summary>
    public async Task<string> RoleAsync(string name, string[] permissions, params string[] userNames)
    {
        using var scope = Services.CreateScope();
        var roles = scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole>>();
        var users = scope.ServiceProvider.GetRequiredService<UserManager<IdentityUser>>();
        var role = new IdentityRole(name);
        await roles.CreateAsync(role);
        foreach (var permission in permissions)
        {
            // Each permission is stored as a role claim of type Permission.
            await roles.AddClaimAsync(role, new Claim("Permission", permission));
        }
        foreach (var userName in userNames)
        {
            // Existing users keep their password and only missing ones get Secret123!, which
            // SignedInWithPermissionAsync relies on when it signs in.
            var user = await users.FindByNameAsync(userName);
            if (user == null)
            {
                await users.CreateAsync(user = new IdentityUser(userName), "Secret123!");
            }
            await users.AddToRoleAsync(user, name);
        }
        return role.Id;
    }

    /// <summary>A user whose only role holds the one permission, signed in.</summary>
    public async Task<HttpClient> SignedInWithPermissionAsync(string userName, string permission)
    {
        await RoleAsync(userName + "-role", [permission], userName);
        return await SignedInClientAsync(userName, "Secret123!");
    }

    public static async Task<HttpResponseMessage> SignInAsync(HttpClient client, string userName, string password)
    {
        // The form is fetched first for its antiforgery token and, through the cookie-keeping
        // client, the matching cookie.
        var form = await client.GetStringAsync("/Account/Login?ReturnUrl=%2F");
        return await client.PostAsync("/Account/Login", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["UserName"] = userName,
            ["Password"] = password,
            ["ReturnUrl"] = "/",
            ["__RequestVerificationToken"] = AntiforgeryToken(form)
        }));
    }

    /// <summary>Calls a service method as the page scripts do; answers the status and the JSON body.</summary>
    public static async Task<(HttpStatusCode Status, JsonElement Body)> CallAsync(HttpClient client, string path, object parameters)
    {
        var response = await client.PostAsJsonAsync("/api/app/" + path, parameters);
        var text = await response.Content.ReadAsStringAsync();
        // An empty body, as in a 204 reply, gives a default JsonElement whose ValueKind is
        // Undefined, rather than a parse error.
        return (response.StatusCode, text.Length == 0 ? default : JsonDocument.Parse(text).RootElement);
    }

    public static async Task<JsonElement> CallOkAsync(HttpClient client, string path, object parameters)
    {
        var (status, body) = await CallAsync(client, path, parameters);
        // Both 200 and 204 count as success; the failure message carries the path, the status and
        // the body.
        Assert.True(status is HttpStatusCode.OK or HttpStatusCode.NoContent, $"{path}: {status} {body}");
        return body;
    }

    public static string Id(JsonElement element) => element.GetProperty("id").GetString();

    /// <summary>A property of each record of a list, or of a page's items.</summary>
    public static string[] Names(JsonElement list, string property = "name")
        => (list.ValueKind == JsonValueKind.Object ? list.GetProperty("items") : list).EnumerateArray().Select(x => x.GetProperty(property).GetString()).ToArray();

    /// <summary>
    /// The image bytes the announcement tests upload and then expect back unchanged.
    /// </summary>
    public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGP4z8DwHwAFAAH/iZk9HQAAAABJRU5ErkJggg==");

    /// <summary>Posts a modal's form as its script does: the fields, the files, and the page's antiforgery token.</summary>
    public static async Task<HttpResponseMessage> PostModalAsync(HttpClient client, string page, Dictionary<string, string> fields, params (string Name, string FileName, byte[] Content)[] files)
    {
        // The page is fetched first so the token in the form and the antiforgery cookie match the
        // post.
        var form = new MultipartFormDataContent { { new StringContent(AntiforgeryToken(await client.GetStringAsync(page))), "__RequestVerificationToken" } };
        foreach (var field in fields)
        {
            form.Add(new StringContent(field.Value), field.Key);
        }
        foreach (var file in files)
        {
            var content = new ByteArrayContent(file.Content);
            // The content type comes from the file's extension, .png in these tests. An unknown
            // extension leaves type null, and the MediaTypeHeaderValue constructor then throws.
            new FileExtensionContentTypeProvider().TryGetContentType(file.FileName, out var type);
            content.Headers.ContentType = new MediaTypeHeaderValue(type);
            form.Add(content, file.Name, file.FileName);
        }
        return await client.PostAsync(page, form);
    }

    /// <summary>
    /// Matches only a hidden input whose attributes come in exactly the order name, type, value.
    /// </summary>
    public static string AntiforgeryToken(string html)
        => Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    protected override void Dispose(bool disposing)
    {
        // The host is disposed first so it no longer holds the database files. An IOException then
        // leaves the folder behind instead of failing disposal.
        base.Dispose(disposing);
        try
        {
            Directory.Delete(_folder, true);
        }
        catch (IOException)
        {
        }
    }
}
