/*
 * Drives the geography admin screens end to end with a signed-in HTTP client from the shared
 * AdminPanelFactory fixture. Each test fetches Razor pages and modals as HTML strings and checks
 * markers in them, then calls the JSON service endpoints that the page scripts use. Countries,
 * states, cities and regions form a chain in which each child is created with its parent's id, so
 * every test first creates the parents it needs. All tests share one fixture and one data store,
 * so each uses its own names and either filters lists by a parent it made or picks out only its
 * own names.
 */
using System.Net;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>Countries, states, cities and regions through their pages and the HTTP API the page scripts call.</summary>
public class GeographyTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    /// <summary>
    /// Posts the body wrapped as { input } to the service's create endpoint and returns the new
    /// record's id as a string, which later calls pass back as a parent or record id.
    /// </summary>
    private static async Task<string> CreateAsync(HttpClient client, string service, object input)
        => Id(await CallOkAsync(client, $"{service}/create", new { input }));

    [Fact]
    public async Task Countries_list_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        // The page must carry the button that its script hooks into and must load the script
        // itself.
        var page = await client.GetStringAsync("/Country");
        Assert.Contains("id=\"NewCountryButton\"", page);
        Assert.Contains("/Pages/Country/Index.js", page);
        // The generated proxy script is read as text and must expose getList for the country
        // service, which the page script calls; the match includes exact whitespace, so a layout
        // change in the proxy fails this check.
        Assert.Contains("'gardenor.lims.adminpanel.country.country');\n  service.getList = function (input, ajaxParams)", await client.GetStringAsync("/Abp/ServiceProxyScript"));

        var mali = await CreateAsync(client, "country", new { name = "Mali" });
        await CreateAsync(client, "country", new { name = "Chad" });
        // Sorting by name ascending is asked for explicitly, and other tests' countries may also
        // be listed, so the filter keeps only these two; Chad must come before Mali even though
        // Mali was created first.
        var list = await CallOkAsync(client, "country/get-list", new { input = new { maxResultCount = 10, sorting = "name asc" } });
        Assert.Equal(["Chad", "Mali"], Names(list).Where(n => n is "Chad" or "Mali"));

        // The edit modal must come prefilled with the current name before the update is sent.
        Assert.Contains("value=\"Mali\"", await client.GetStringAsync($"/Country/EditModal?id={mali}"));
        await CallOkAsync(client, "country/update", new { id = mali, input = new { name = "Republic of Mali" } });
        // Reading the record back through get, rather than trusting the update's reply, shows that
        // the new name was stored.
        Assert.Equal("Republic of Mali", (await CallOkAsync(client, "country/get", new { id = mali })).GetProperty("name").GetString());
    }

    [Fact]
    public async Task States_of_a_country_list_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        var country = await CreateAsync(client, "country", new { name = "Peru" });
        // The parent's id and name travel in the query string; the page shows the name in its
        // heading and links back to the country list.
        var page = await client.GetStringAsync($"/State?CountryId={country}&CountryName=Peru");
        Assert.Contains("Peru / States", page);
        Assert.Contains("href=\"/Country\"", page);
        // The create modal puts the parent id into the State.CountryId field, so the posted state
        // lands under this country.
        Assert.Contains($"name=\"State.CountryId\" value=\"{country}\"", await client.GetStringAsync($"/State/CreateModal?countryId={country}&countryName=Peru"));

        var lima = await CreateAsync(client, "state", new { countryId = country, name = "Lima" });
        await CreateAsync(client, "state", new { countryId = country, name = "Cusco" });
        await CallOkAsync(client, "state/update", new { id = lima, input = new { countryId = country, name = "Lima Region" } });
        // The country is new to this test, so listing by countryId returns only its two states,
        // and Cusco is expected before the renamed state.
        var list = await CallOkAsync(client, "state/get-list", new { input = new { countryId = country, maxResultCount = 10 } });
        Assert.Equal(["Cusco", "Lima Region"], Names(list));
        Assert.Contains("value=\"Lima Region\"", await client.GetStringAsync($"/State/EditModal?id={lima}"));
    }

    [Fact]
    public async Task Cities_of_a_state_list_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        var country = await CreateAsync(client, "country", new { name = "Chile" });
        var state = await CreateAsync(client, "state", new { countryId = country, name = "Valparaiso" });
        var page = await client.GetStringAsync($"/City?CountryId={country}&CountryName=Chile&StateId={state}&StateName=Valparaiso");
        Assert.Contains("Valparaiso / Cities", page);
        // The back link keeps both country parameters, with the ampersand written as &amp; in the
        // rendered href.
        Assert.Contains($"href=\"/State?CountryId={country}&amp;CountryName=Chile\"", page);

        var vina = await CreateAsync(client, "city", new { stateId = state, name = "Vina" });
        await CreateAsync(client, "city", new { stateId = state, name = "Quillota" });
        await CallOkAsync(client, "city/update", new { id = vina, input = new { stateId = state, name = "Vina del Mar" } });
        var list = await CallOkAsync(client, "city/get-list", new { input = new { stateId = state, maxResultCount = 10 } });
        // After the rename the list holds exactly these two cities, in this order.
        Assert.Equal(["Quillota", "Vina del Mar"], Names(list));
    }

    [Fact]
    public async Task Regions_of_a_city_list_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        var country = await CreateAsync(client, "country", new { name = "Kenya" });
        var state = await CreateAsync(client, "state", new { countryId = country, name = "Nairobi County" });
        var city = await CreateAsync(client, "city", new { stateId = state, name = "Nairobi" });
        // Each page further down the chain takes the id and name of every ancestor; the space in
        // the state name is percent-encoded as %20.
        Assert.Contains("Nairobi / Regions", await client.GetStringAsync($"/Region?CountryId={country}&CountryName=Kenya&StateId={state}&StateName=Nairobi%20County&CityId={city}&CityName=Nairobi"));

        var westlands = await CreateAsync(client, "region", new { cityId = city, name = "Westland" });
        await CreateAsync(client, "region", new { cityId = city, name = "Karen" });
        var edited = await CallOkAsync(client, "region/update", new { id = westlands, input = new { cityId = city, name = "Westlands" } });
        // The update's reply carries the whole ancestry, so countryId, stateId and cityId are read
        // from it and compared with the ids created above.
        Assert.Equal([country, state, city], new[] { "countryId", "stateId", "cityId" }.Select(p => edited.GetProperty(p).GetString()));
        var list = await CallOkAsync(client, "region/get-list", new { input = new { cityId = city, maxResultCount = 10 } });
        Assert.Equal(["Karen", "Westlands"], Names(list));
    }

    [Fact]
    public async Task Failed_result_answers_in_abp_error_format()
    {
        var client = await factory.SignedInClientAsync();
        // A fresh Guid names a country that cannot exist, so create is refused with status 400 and
        // the error object carries the message meant for the user.
        var (status, body) = await CallAsync(client, "state/create", new { input = new { countryId = Guid.NewGuid(), name = "Nowhere" } });
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("There is no such country.", body.GetProperty("error").GetProperty("message").GetString());
        (status, body) = await CallAsync(client, "region/get", new { id = Guid.NewGuid() });
        // Reading a region that does not exist fails the same way, with its own message.
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("There is no such region.", body.GetProperty("error").GetProperty("message").GetString());
    }

    [Fact]
    public async Task Lists_and_select_lists_hold_only_the_children_of_the_parent()
    {
        var client = await factory.SignedInClientAsync();
        // Two separate country trees are built so each lookup can show it returns nothing from the
        // other tree.
        var spain = await CreateAsync(client, "country", new { name = "Spain" });
        var italy = await CreateAsync(client, "country", new { name = "Italy" });
        var madrid = await CreateAsync(client, "state", new { countryId = spain, name = "Madrid" });
        var lazio = await CreateAsync(client, "state", new { countryId = italy, name = "Lazio" });
        await CreateAsync(client, "city", new { stateId = madrid, name = "Alcala" });
        var rome = await CreateAsync(client, "city", new { stateId = lazio, name = "Rome" });
        await CreateAsync(client, "region", new { cityId = rome, name = "Trastevere" });

        Assert.Equal(["Madrid"], Names(await CallOkAsync(client, "state/get-list", new { input = new { countryId = spain, maxResultCount = 10 } })));
        // The select-two lookups put the display name in a text property, hence the extra argument
        // to Names.
        Assert.Equal(["Lazio"], Names(await CallOkAsync(client, "state/get-states-select-two-list-by-country-id", new { countryId = italy }), "text"));
        Assert.Equal(["Alcala"], Names(await CallOkAsync(client, "city/get-cities-select-two-list-by-state-id", new { stateId = madrid }), "text"));
        Assert.Equal(["Trastevere"], Names(await CallOkAsync(client, "region/get-regions-select-two-list-by-city-id", new { cityId = rome }), "text"));
        // A state's id passed as cityId matches no city, so the lookup answers with an empty list
        // rather than an error.
        Assert.Empty(Names(await CallOkAsync(client, "region/get-regions-select-two-list-by-city-id", new { cityId = madrid }), "text"));
    }

    [Fact]
    public async Task User_without_create_permission_gets_no_create_button_and_is_refused()
    {
        // The user holds only Adminpanel.Country, which is enough to open the list and call
        // get-list but not to create.
        var client = await factory.SignedInWithPermissionAsync("viewer", "Adminpanel.Country");
        var page = await client.GetStringAsync("/Country");
        Assert.Contains("id=\"CountryTable\"", page);
        Assert.DoesNotContain("NewCountryButton", page);
        // Hiding the button is not enough: the create call itself must answer 403, while reading
        // the list still succeeds.
        Assert.Equal(HttpStatusCode.Forbidden, (await CallAsync(client, "country/create", new { input = new { name = "Fiji" } })).Status);
        Assert.Equal(HttpStatusCode.OK, (await CallAsync(client, "country/get-list", new { input = new { maxResultCount = 10 } })).Status);
    }
}
