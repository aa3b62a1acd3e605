/*
 * Checks the identity, settings and tenant pages as signed-in clients see them, with roles and
 * users made through the factory before a page is read. Most checks are on the rendered HTML: the
 * panel's extension scripts in place of the default ones, the role options, the role-ticking modal
 * and which settings tabs each permission shows. The rest go through the JSON service routes. All
 * tests of the class share one database, so role and user names must stay distinct across tests.
 */
using System.Net;
using System.Text.RegularExpressions;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>The users and roles pages, the settings groups and the tenants page.</summary>
public class AdministrationTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    [Fact]
    public async Task Users_page_lists_the_accounts_with_the_role_filter()
    {
        var client = await factory.SignedInClientAsync();
        // Kim gets cashier and Lou gets courier, so the role filter below must leave only kim.
        var cashier = await factory.RoleAsync("cashier", [], "kim");
        await factory.RoleAsync("courier", [], "lou");
        var page = await client.GetStringAsync("/Identity/Users");
        Assert.Contains($"<option value=\"{cashier}\">cashier</option>", page);
        Assert.Contains("/Pages/Identity/Users/gardenor-extensions.js", page);
        Assert.DoesNotContain("/Pages/identity/users/index.js", page);
        var users = await CallOkAsync(client, "identity-user/get-list", new { input = new { roleId = cashier, maxResultCount = 10 } });
        Assert.Equal(["kim"], Names(users, "userName"));
    }

    [Fact]
    public async Task Role_modal_saves_the_ticked_roles_and_shows_them_again()
    {
        var client = await factory.SignedInClientAsync();
        Assert.Contains("/Pages/Identity/Roles/gardenor-extensions.js", await client.GetStringAsync("/Identity/Roles"));
        var lab = await factory.RoleAsync("lab", []);
        await factory.RoleAsync("desk", []);
        await factory.RoleAsync("nurse", []);
        var url = $"/Identity/Roles/ChangesOnOtherRolePermissionsModal?id={lab}&roleName=lab";
        var modal = await client.GetStringAsync(url);
        // The modal lists the other roles but not admin, and lab's own row carries the value true
        // and is disabled.
        Assert.DoesNotContain(">admin</label>", modal);
        Assert.Matches("id=\"Role_\\d\" name=\"Roles\\[\\d\\].IsAssigned\" value=\"true\" disabled=\"disabled\" />\\s*<label class=\"form-check-label\" for=\"Role_\\d\">lab<", modal);

        var fields = new Dictionary<string, string> { ["__RequestVerificationToken"] = AntiforgeryToken(modal), ["Role.Id"] = lab, ["Role.Name"] = "lab" };
        // The regex reads each row's index, role name and hidden Disabled value. The form is
        // rebuilt with only desk marked assigned, so lab's own row is posted as false.
        foreach (Match row in Regex.Matches(modal, "name=\"Roles\\[(\\d+)\\].Name\" value=\"([^\"]+)\"[^>]*>\\s*<input type=\"hidden\" name=\"Roles\\[\\d+\\].Disabled\" value=\"(\\w+)\""))
        {
            fields[$"Roles[{row.Groups[1].Value}].Name"] = row.Groups[2].Value;
            fields[$"Roles[{row.Groups[1].Value}].Disabled"] = row.Groups[3].Value;
            fields[$"Roles[{row.Groups[1].Value}].IsAssigned"] = (row.Groups[2].Value == "desk").ToString().ToLower();
        }
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostAsync(url, new FormUrlEncodedContent(fields))).StatusCode);
        var role = await CallOkAsync(client, "identity-role/get", new { id = lab });
        // The stored value is desk,lab, so lab is kept even though its own row was posted as
        // false.
        Assert.Equal("desk,lab", role.GetProperty("extraProperties").GetProperty("ChangesOnOtherRolePermissions").GetString());
        Assert.Matches("value=\"true\" checked=\"checked\" />\\s*<label class=\"form-check-label\" for=\"Role_\\d\">desk<", await client.GetStringAsync(url));
    }

    [Fact]
    public async Task Settings_groups_show_with_their_permissions_and_keep_what_is_saved()
    {
        // Sam's only role grants the settings menu item and the common settings.
        await factory.RoleAsync("settings-common", ["Adminpanel.ShowSettingsMenuItem", "Adminpanel.CommonSettings"], "sam");
        var limited = await factory.SignedInClientAsync("sam", "Secret123!");
        var page = await limited.GetStringAsync("/SettingManagement");
        Assert.Contains("role=\"tab\">Common</a>", page);
        Assert.DoesNotContain("role=\"tab\">Admin panel</a>", page);
        // The service also refuses sam's admin panel update with 403, not just the page hiding the
        // tab.
        Assert.Equal(HttpStatusCode.Forbidden, (await CallAsync(limited, "adminpanel-settings/update-admin-panel-settings", new { input = new { loginImagePath = "x" } })).Status);

        var client = await factory.SignedInClientAsync();
        // A provider and a plan are created so the registration defaults point at real ids. The
        // provider category is a random Guid.
        var provider = Id(await CallOkAsync(client, "insurance-provider/create", new { input = new { name = "Setter", providerCategoryId = Guid.NewGuid() } }));
        var plan = Id(await CallOkAsync(client, "coverage-plan/create", new { input = new { name = "Setter plan", insuranceProviderId = provider } }));
        await CallOkAsync(client, "adminpanel-settings/update-admin-panel-settings", new { input = new { loginImagePath = "/img/login.png", allowedRolesToEditUserSignature = "admin", mobileNumberRegex = "^07" } });
        await CallOkAsync(client, "common-settings/update", new { input = new { pritavikUserName = "nobody" } });
        // defaultDateOfBirthFormat 2 is checked below as the selected yyyy/MM/dd option.
        await CallOkAsync(client, "registration-settings/update", new { input = new { paidAmountFieldDefault = "Empty", insuranceProviderDefault = provider, coveragePlanDefault = plan, defaultDateOfBirthFormat = 2 } });
        page = await client.GetStringAsync("/SettingManagement");
        Assert.Contains("/Pages/SettingManagement/gardenor-extensions.js", page);
        // The first pill, for the login image path, must be the active one.
        Assert.Contains("class=\"nav-link active\" data-bs-toggle=\"pill\" href=\"#adminpanel_LoginImagePath\"", page);
        Assert.Contains("value=\"/img/login.png\"", page);
        Assert.Contains("<option selected=\"selected\" value=\"admin\">admin</option>", page);
        Assert.Contains($"<option selected=\"selected\" value=\"{plan}\">Setter plan</option>", page);
        Assert.Contains("<option selected=\"selected\" value=\"2\">yyyy/MM/dd</option>", page);

        // Null sent for the allowed roles reads back as an empty string, not null.
        await CallOkAsync(client, "adminpanel-settings/update-admin-panel-settings", new { input = new { loginImagePath = "/img/login.png", allowedRolesToEditUserSignature = (string)null } });
        Assert.Equal("", (await CallOkAsync(client, "adminpanel-settings/get-admin-panel-settings", new { })).GetProperty("allowedRolesToEditUserSignature").GetString());
    }

    [Fact]
    public async Task Tenants_page_runs_the_panels_extension_script()
    {
        // The tenants page must load the panel's extension script instead of Index.js.
        var page = await (await factory.SignedInClientAsync()).GetStringAsync("/TenantManagement/Tenants");
        Assert.Contains("/Pages/TenantManagement/Tenants/gardenor-extensions.js", page);
        Assert.DoesNotContain("/Pages/TenantManagement/Tenants/Index.js", page);
    }
}
