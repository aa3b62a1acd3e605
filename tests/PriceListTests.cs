/*
 * Exercises the service catalog and the main price lists through app service calls and their
 * rendered modal pages. CreateServiceAsync puts each new service into the System Default price
 * list and coverage plan, both looked up by name. Tests then add price-list rows per list and read
 * them back with ListServicesAsync, which merges optional filters into the get-list input. The
 * tests cover filters, profiles with child services, service questions, percentage price changes
 * and their lower bound, action logs, and an exported sheet that is edited with MiniExcel and
 * imported again. Lists that tests create are named with a Test prefix, so list-wide checks can
 * leave them out.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using gardenor.lims.adminpanel.MainPriceListService;
using MiniExcelLibs;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>The service catalog, main price lists, their services and logs, as their pages and scripts use them.</summary>
public class PriceListTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    /// <summary>
    /// Question id attached to services below; the questions page is expected to show its text "Are
    /// you fasting?".
    /// </summary>
    private const string Fasting = "0b7e5c3a-2f44-4b8e-9d1a-5c6f7a8b9c01";

    /// <summary>Creates a service as the create modal does: into the System Default list and plan.</summary>
    private static async Task<string> CreateServiceAsync(HttpClient client, string name, string code, decimal price, object questions)
    {
        // Both System Default lookups run on every call, so the given price always lands in that
        // list and plan. The flags make the service active. questions is passed through as given,
        // so an empty array and null reach the server differently.
        var systemDefault = Id(await CallOkAsync(client, "main-price-list/get-main-price-list-by-name", new { name = "System Default" }));
        var plan = Id(await CallOkAsync(client, "coverage-plan/get-coverage-plan-by-name", new { name = "System Default" }));
        return Id(await CallOkAsync(client, "service-service/create", new
        {
            input = new { name, code, price, mainPriceListId = systemDefault, coveragePlanId = plan, flags = new { isActive = true }, serviceQuestions = questions }
        }));
    }

    private static async Task<string> CreateListAsync(HttpClient client, string name)
        => Id(await CallOkAsync(client, "main-price-list/create", new { input = new { name } }));

    /// <summary>
    /// The filters object is serialized and split into a name-to-value dictionary, so that the list
    /// id and a page size of 50 can be added; they overwrite any filter keys of the same name. For
    /// example, new { code = "S-GLU" } becomes { code, mainPriceListId, maxResultCount }, and no
    /// filters leaves only the last two.
    /// </summary>
    private static async Task<JsonElement> ListServicesAsync(HttpClient client, string list, object filters = null)
    {
        var input = JsonSerializer.SerializeToElement(filters ?? new { }).EnumerateObject().ToDictionary(p => p.Name, p => (object)p.Value);
        input["mainPriceListId"] = list;
        input["maxResultCount"] = 50;
        return await CallOkAsync(client, "main-price-list-service/get-list", new { input });
    }

    [Fact]
    public async Task Services_list_with_a_filter_create_with_questions_and_edit_as_a_profile()
    {
        var client = await factory.SignedInClientAsync();
        // The create modal must render the price list field that CreateServiceAsync fills in for
        // its calls.
        Assert.Contains("name=\"Service.MainPriceListId\"", await client.GetStringAsync("/Service/CreateModal"));
        var glucose = await CreateServiceAsync(client, "Glucose", "S-GLU", 12.5m, new[] { new { questionId = Fasting } });
        var panel = await CreateServiceAsync(client, "Metabolic panel", "S-MET", 40, Array.Empty<object>());
        // A create carrying only a name is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await CallAsync(client, "service-service/create", new { input = new { name = "No code" } })).Status);
        // The code filter ignores case, so "s-met" finds S-MET; isActive is sent as a string.
        Assert.Equal(["Metabolic panel"], Names(await CallOkAsync(client, "service-service/get-list", new { input = new { code = "s-met", isActive = "true", maxResultCount = 10 } })));

        var systemDefault = Id(await CallOkAsync(client, "main-price-list/get-main-price-list-by-name", new { name = "System Default" }));
        // Glucose's price 12.5 must appear among the System Default list's rows.
        Assert.Contains(12.5m, (await ListServicesAsync(client, systemDefault, new { code = "S-GLU" })).GetProperty("items").EnumerateArray().Select(x => x.GetProperty("price").GetDecimal()));
        Assert.Matches("selected=\"selected\" value=\"" + Fasting, await client.GetStringAsync("/Service/EditModal?id=" + glucose));

        // Once the panel becomes a profile with Glucose as its child, Glucose can no longer be a
        // profile. The check returns false and Glucose's modal hides the profile flag, while the
        // panel's modal preselects Glucose.
        await CallOkAsync(client, "service-service/update", new { id = panel, input = new { name = "Metabolic panel", code = "S-MET", flags = new { isProfile = true }, childServiceIds = new[] { glucose } } });
        Assert.False((await CallOkAsync(client, "service-service/check-if-service-can-be-profile", new { id = glucose })).GetBoolean());
        Assert.DoesNotContain("Service_Flags_IsProfile", await client.GetStringAsync("/Service/EditModal?id=" + glucose));
        Assert.Matches($"selected=\"selected\" value=\"{glucose}\"", await client.GetStringAsync("/Service/EditModal?id=" + panel));
    }

    [Fact]
    public async Task Service_questions_page_shows_the_texts_and_refuses_a_service_without_a_question_list()
    {
        var client = await factory.SignedInClientAsync();
        // The three services differ only in their questions: one question, an empty list, and
        // null.
        var asked = await CreateServiceAsync(client, "Ferritin", "S-FER", 20, new[] { new { questionId = Fasting } });
        var none = await CreateServiceAsync(client, "Iron", "S-IRN", 10, Array.Empty<object>());
        var never = await CreateServiceAsync(client, "Zinc", "S-ZNC", 10, null);

        Assert.Contains("Are you fasting?", await client.GetStringAsync("/Service/ShowQuestions?ServiceId=" + asked));
        // An empty list renders the page with the noQuestions element; null instead returns 400
        // with the message.
        Assert.Contains("id=\"noQuestions\"", await client.GetStringAsync("/Service/ShowQuestions?ServiceId=" + none));
        var refused = await client.GetAsync("/Service/ShowQuestions?ServiceId=" + never);
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Contains("No questions were set for this service.", await refused.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Main_price_lists_list_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        Assert.Contains("id=\"NewMainPriceListButton\"", await client.GetStringAsync("/MainPriceList"));
        var retail = await CreateListAsync(client, "Retail");
        await CreateListAsync(client, "Corporate");
        // The rename keeps the id, so the edit modal for that id shows the new name.
        await CallOkAsync(client, "main-price-list/update", new { id = retail, input = new { name = "Retail 2027" } });
        Assert.Contains("value=\"Retail 2027\"", await client.GetStringAsync("/MainPriceList/EditModal?id=" + retail));
        // Lists made by other tests start with Test and are filtered out. The rest must come in
        // name order, with the seeded System Default last.
        Assert.Equal(["Corporate", "Retail 2027", "System Default"], Names(await CallOkAsync(client, "main-price-list/get-list", new { input = new { maxResultCount = 10 } })).Where(n => !n.StartsWith("Test")));
    }

    [Fact]
    public async Task Price_change_applies_to_every_price_of_the_list_and_below_minus_100_is_refused()
    {
        var client = await factory.SignedInClientAsync();
        var list = await CreateListAsync(client, "Test change");
        // Each row enters this list at the tuple's price, not at the 1 used for the System Default
        // list.
        foreach (var (name, price) in new[] { ("Calcium", 10m), ("Sodium", 20m) })
        {
            var service = await CreateServiceAsync(client, name, "S-" + name, 1, Array.Empty<object>());
            await CallOkAsync(client, "main-price-list-service/create", new { input = new { mainPriceListId = list, serviceId = service, price } });
        }
        Assert.Contains("name=\"Percentage\"", await client.GetStringAsync($"/MainPriceList/ApplyPriceChangeModal?Id={list}&Name=Test%20change"));
        // A -12.5% change scales every row of the list: 10 becomes 8.75 and 20 becomes 17.5. The
        // -101% call is refused with 400 and leaves prices unchanged, as the last check confirms.
        await CallOkAsync(client, "main-price-list/apply-price-change", new { id = list, percentage = -12.5 });
        var (status, body) = await CallAsync(client, "main-price-list/apply-price-change", new { id = list, percentage = -101 });
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("A price change below -100% would make prices negative.", body.GetProperty("error").GetProperty("message").GetString());
        Assert.Equal([8.75m, 17.5m], (await ListServicesAsync(client, list)).GetProperty("items").EnumerateArray().Select(x => x.GetProperty("price").GetDecimal()));
    }

    [Fact]
    public async Task Price_list_logs_show_creation_edits_and_price_changes_newest_first()
    {
        var client = await factory.SignedInClientAsync();
        var list = await CreateListAsync(client, "Test logs");
        await CallOkAsync(client, "main-price-list/update", new { id = list, input = new { name = "Test logs 2" } });
        await CallOkAsync(client, "main-price-list/apply-price-change", new { id = list, percentage = 5 });
        // Entries come newest first: the price change, then the rename, then the creation. Each
        // entry names the signed-in admin.
        var logs = await CallOkAsync(client, "main-price-list/get-logs", new { id = list });
        Assert.Equal(["Prices changed by 5%", "Edited: name Test logs 2", "Created as Test logs"], logs.EnumerateArray().Select(x => x.GetProperty("action").GetString()));
        Assert.All(logs.EnumerateArray(), x => Assert.Equal("admin", x.GetProperty("userName").GetString()));
        // The logs page selects the list by Id; Name is passed as "x" and the entry still appears.
        Assert.Contains("Created as Test logs", await client.GetStringAsync($"/MainPriceList/MainPriceListLogs?Id={list}&Name=x"));
    }

    [Fact]
    public async Task Price_list_services_list_with_filters_add_a_service_and_edit_its_price()
    {
        var client = await factory.SignedInClientAsync();
        var list = await CreateListAsync(client, "Test services");
        var ldl = await CreateServiceAsync(client, "LDL", "S-LDL", 1, Array.Empty<object>());
        var hdl = await CreateServiceAsync(client, "HDL", "S-HDL", 1, Array.Empty<object>());
        // HDL gets service type 2 so the serviceType filter can tell it apart from LDL.
        await CallOkAsync(client, "service-service/update", new { id = hdl, input = new { name = "HDL", code = "S-HDL", flags = new { serviceType = 2 } } });
        // The add-service modal offers only services not yet in the list, so LDL is offered before
        // it is added and missing afterwards.
        Assert.Contains(">LDL</option>", await client.GetStringAsync("/MainPriceListService/CreateServiceModal?MainPriceListId=" + list));
        var row = Id(await CallOkAsync(client, "main-price-list-service/create", new { input = new { mainPriceListId = list, serviceId = ldl, price = 25, flags = new { taxable = true } } }));
        await CallOkAsync(client, "main-price-list-service/create", new { input = new { mainPriceListId = list, serviceId = hdl, price = 5 } });
        // Adding HDL to the same list a second time is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await CallAsync(client, "main-price-list-service/create", new { input = new { mainPriceListId = list, serviceId = hdl, price = 6 } })).Status);
        Assert.DoesNotContain(">LDL</option>", await client.GetStringAsync("/MainPriceListService/CreateServiceModal?MainPriceListId=" + list));

        Assert.Contains("value=\"25", await client.GetStringAsync("/MainPriceListService/EditServicePriceModal?Id=" + row));
        await CallOkAsync(client, "main-price-list-service/update-service-price", new { id = row, price = 30 });
        // After LDL goes from 25 to 30, the range 10 to 30 still includes it, so priceTo is
        // inclusive; HDL at 5 falls outside.
        Assert.Equal(["LDL"], Names(await ListServicesAsync(client, list, new { priceFrom = 10, priceTo = 30 }), "serviceName"));
        // Only LDL was created taxable.
        Assert.Equal(["LDL"], Names(await ListServicesAsync(client, list, new { taxable = "true" }), "serviceName"));
        Assert.Equal(["HDL"], Names(await ListServicesAsync(client, list, new { serviceType = "2" }), "serviceName"));
        // Unfiltered, both rows return as HDL then LDL, the reverse of insertion.
        Assert.Equal(["HDL", "LDL"], Names(await ListServicesAsync(client, list), "serviceName"));
    }

    [Fact]
    public async Task Price_list_services_export_then_import_of_the_edited_sheet()
    {
        var client = await factory.SignedInClientAsync();
        var list = await CreateListAsync(client, "Test sheet");
        var service = await CreateServiceAsync(client, "TSH", "S-TSH", 1, Array.Empty<object>());
        await CallOkAsync(client, "main-price-list-service/create", new { input = new { mainPriceListId = list, serviceId = service, price = 18 } });

        // The export returns an Excel stream that MiniExcel reads into sheet rows; the one row
        // carries the list name, the service code and price 18.
        var export = await client.PostAsJsonAsync("/api/app/main-price-list-service/export", new { input = new { mainPriceListId = list } });
        var rows = (await export.Content.ReadAsStreamAsync()).Query<MainPriceListServiceSheetRow>().ToList();
        Assert.Equal(("Test sheet", "S-TSH", 18m), (rows.Single().MainPriceList, rows.Single().Code, rows.Single().Price));

        // The row is edited in memory and written to a new workbook, whose bytes are the upload.
        rows.Single().Price = 21.5m;
        var sheet = new MemoryStream();
        sheet.SaveAs(rows);
        // An upload with no file still answers 200. The real upload sends the workbook as
        // FormFile, after which the row's price is 21.5 and the newest log entry names the file.
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/MainPriceListService/Upload", [])).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/MainPriceListService/Upload", [], ("FormFile", "prices.xlsx", sheet.ToArray()))).StatusCode);
        Assert.Equal(21.5m, (await ListServicesAsync(client, list)).GetProperty("items")[0].GetProperty("price").GetDecimal());
        Assert.StartsWith("Prices imported from prices.xlsx", (await CallOkAsync(client, "main-price-list/get-logs", new { id = list }))[0].GetProperty("action").GetString());
    }
}
