/*
 * Runs one shared scenario over every name-only configuration list, plus separate tests for
 * currencies and organizations, whose forms carry more fields. Each test checks the page, creates
 * and edits records through the JSON routes, and then checks the list's order and the values on
 * the edit page.
 */
using System.Net;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>The configuration lists told apart by name: their pages, modals and the service calls their scripts make.</summary>
public class ConfigurationListTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    /// <summary>
    /// Each row gives the page area, the service route, the edit modal's name with its id
    /// parameter, and the route that reads one record. The lists split between two modal names and
    /// two read routes.
    /// </summary>
    [Theory]
    [InlineData("IdentityType", "identity-type", "CreateEditModal?id=", "identity-type/get-identity-type-for-update")]
    [InlineData("Nationality", "nationality", "CreateEditModal?id=", "nationality/get-nationality-for-update")]
    [InlineData("Title", "title", "EditModal?id=", "title/get")]
    [InlineData("Tag", "tag", "EditModal?id=", "tag/get")]
    [InlineData("Specialty", "specialty", "EditModal?id=", "specialty/get")]
    [InlineData("ProviderCategory", "provider-category", "CreateEditModal?id=", "provider-category/get-provider-category-for-update")]
    [InlineData("PatientLocation", "patient-location", "CreateEditModal?id=", "patient-location/get-patient-location-for-update")]
    [InlineData("RefundReason", "refund-reason", "CreateEditModal?id=", "refund-reason/get")]
    [InlineData("ReferringFacility", "referring-facility", "EditModal?id=", "referring-facility/get")]
    public async Task List_create_and_edit(string area, string service, string editPage, string read)
    {
        var client = await factory.SignedInClientAsync();
        var page = await client.GetStringAsync("/" + area);
        Assert.Contains($"id=\"New{area}Button\"", page);
        Assert.Contains($"/Pages/{area}/Index.js", page);

        // Beta is created, then Alpha; an empty name must be refused with 400, and Beta is renamed
        // Gamma. The list must then read Alpha, Gamma, which is name order, not creation order.
        var first = Id(await CallOkAsync(client, service + "/create", new { input = new { name = "Beta" } }));
        await CallOkAsync(client, service + "/create", new { input = new { name = "Alpha" } });
        Assert.Equal(HttpStatusCode.BadRequest, (await CallAsync(client, service + "/create", new { input = new { name = "" } })).Status);
        await CallOkAsync(client, service + "/update", new { id = first, input = new { name = "Gamma" } });

        var list = await CallOkAsync(client, service + "/get-list", new { input = new { maxResultCount = 10 } });
        // Comparing the whole list works because each row uses its own service, so no other test
        // in the shared database adds to it.
        Assert.Equal(["Alpha", "Gamma"], Names(list));
        Assert.Equal("Gamma", (await CallOkAsync(client, read, new { id = first })).GetProperty("name").GetString());
        Assert.Contains("value=\"Gamma\"", await client.GetStringAsync($"/{area}/{editPage}{first}"));
    }

    [Fact]
    public async Task Currencies_list_create_and_edit_on_their_page()
    {
        var client = await factory.SignedInClientAsync();
        Assert.Contains("id=\"CurrencyTable\"", await client.GetStringAsync("/Currency"));
        Assert.Contains("adminpanel.namedForm('#CurrencyForm'", await client.GetStringAsync("/Currency/CreateUpdate"));

        var euro = Id(await CallOkAsync(client, "currency/create", new { input = new { name = "Euro", code = "EUR", exchangeRate = 1.08, isActive = true } }));
        await CallOkAsync(client, "currency/create", new { input = new { name = "Dinar", code = "JOD", exchangeRate = 1.41 } });
        // The update raises Euro's rate to 1.1 and makes it the default. Dinar never sets isActive
        // yet must still appear in the select list below.
        await CallOkAsync(client, "currency/update", new { id = euro, input = new { name = "Euro", code = "EUR", exchangeRate = 1.1, isActive = true, isDefault = true } });

        var edit = await client.GetStringAsync("/Currency/CreateUpdate?id=" + euro);
        Assert.Contains("value=\"EUR\"", edit);
        // The alternation accepts checked either before or after the name attribute.
        Assert.Matches("name=\"Currency.IsDefault\"[^>]*checked|checked[^>]*name=\"Currency.IsDefault\"", edit);
        var select = await CallOkAsync(client, "currency/get-currencies-select-two-list", new { });
        Assert.Equal(["Dinar", "Euro"], select.EnumerateArray().Select(x => x.GetProperty("text").GetString()));
    }

    [Fact]
    public async Task Organizations_list_create_with_a_type_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        Assert.Contains("<option>External</option>", await client.GetStringAsync("/Organization/CreateEdit"));
        // The page's select sends the type's name; the list answers its number.
        var lab = Id(await CallOkAsync(client, "organization/create", new { input = new { name = "Central lab", type = "Internal" } }));
        await CallOkAsync(client, "organization/create", new { input = new { name = "City hospital", type = "External" } });
        await CallOkAsync(client, "organization/update", new { id = lab, input = new { name = "Central lab", type = "External" } });
        Assert.Contains("<option selected=\"selected\">External</option>", await client.GetStringAsync("/Organization/CreateEdit?id=" + lab));
        var list = await CallOkAsync(client, "organization/get-list", new { input = new { maxResultCount = 10 } });
        // Both organizations are External after the update, so both read back as 1.
        Assert.Equal([1, 1], list.GetProperty("items").EnumerateArray().Select(x => x.GetProperty("type").GetInt32()));
    }
}
