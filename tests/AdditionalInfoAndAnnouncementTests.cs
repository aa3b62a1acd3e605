/*
 * Drives additional info types and announcements through the JSON service routes and modal pages
 * the browser scripts use, with a signed-in admin client from the shared factory in each test.
 * Types are created by a helper that sends each obligatoriness value with the JSON kind the caller
 * gave. Stored values are written through the app service taken straight from the container.
 * Announcements are posted as multipart modal forms, with or without the test image. All tests of
 * the class share the factory's databases, so list checks either filter to their own names or rely
 * on how those names sort.
 */
using System.Net;
using System.Text.Json;
using gardenor.lims.adminpanel.AdditionalInfo;
using Microsoft.Extensions.DependencyInjection;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>Additional info types with their stored values, and announcements with their images.</summary>
public class AdditionalInfoAndAnnouncementTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    /// <summary>
    /// Serializing the anonymous object and copying its properties into a dictionary keeps each
    /// value's JSON kind, so "1" goes as a string and 1 as a number. The name is added beside them,
    /// and the new type's id is read from the reply.
    /// </summary>
    private static async Task<string> CreateTypeAsync(HttpClient client, string name, object obligatoriness)
    {
        var input = JsonSerializer.SerializeToElement(obligatoriness).EnumerateObject().ToDictionary(p => p.Name, p => (object)p.Value);
        input["name"] = name;
        return Id(await CallOkAsync(client, "additional-info-type/create", new { input }));
    }

    [Fact]
    public async Task Additional_info_types_list_create_with_obligatoriness_per_kind_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        // The create modal must open with the insurance provider radio on value 0 already checked.
        Assert.Contains("name=\"insuranceProviderObligatoriness\" value=\"0\" checked=\"checked\"", await client.GetStringAsync("/AdditionalInfoType/CreateModal"));
        // The radios send their values as text, as the modal's script posts them.
        var height = await CreateTypeAsync(client, "Height", new { userObligatoriness = "1", patientObligatoriness = "2", validationRegex = "^\\d+$" });
        await CreateTypeAsync(client, "Allergies", new { doctorObligatoriness = "1" });
        await CallOkAsync(client, "additional-info-type/update", new { id = height, input = new { name = "Height (cm)", userObligatoriness = 0, patientObligatoriness = 1 } });

        var edit = await client.GetStringAsync("/AdditionalInfoType/EditModal?id=" + height);
        Assert.Contains("value=\"Height (cm)\"", edit);
        // After the update, patient obligatoriness 1 must be the checked radio, and the column
        // headers must read Hidden, Required, Optional in that order.
        Assert.Matches("checked\\s+name=\"patientObligatoriness\"\\s+value=1", edit);
        Assert.Matches(">Hidden</th>\\s*<th[^>]*>Required</th>\\s*<th[^>]*>Optional</th>", edit);
        // The Where keeps the list's order but drops types that other tests of this class may add,
        // so the assertion checks that Allergies sorts before Height (cm). list[0] below is still
        // the first item of the unfiltered list.
        var list = (await CallOkAsync(client, "additional-info-type/get-list", new { input = new { maxResultCount = 10 } })).GetProperty("items");
        Assert.Equal(["Allergies", "Height (cm)"], list.EnumerateArray().Select(x => x.GetProperty("name").GetString()).Where(n => n is "Allergies" or "Height (cm)"));
        Assert.Equal(1, list[0].GetProperty("doctorObligatoriness").GetInt32());
    }

    [Fact]
    public async Task Types_apply_to_their_record_kinds_and_stored_values_are_replaced()
    {
        var client = await factory.SignedInClientAsync();
        var weight = await CreateTypeAsync(client, "Weight", new { patientObligatoriness = 1, doctorObligatoriness = 0 });
        var smoker = await CreateTypeAsync(client, "Smoker", new { patientObligatoriness = 2, doctorObligatoriness = 3 });
        // Both types appear for Patient, sorted by name. Neither appears for Doctor, where Weight
        // has 0 and Smoker has 3.
        Assert.Equal(["Smoker", "Weight"], Names(await CallOkAsync(client, "additional-info-type/get-additional-info-types-select-two-list", new { entityType = "Patient" }), "text"));
        Assert.Empty(Names(await CallOkAsync(client, "additional-info-type/get-additional-info-types-select-two-list", new { entityType = "Doctor" }), "text"));

        var patient = Guid.NewGuid();
        // The app service is resolved from a scope of the host's own container and called
        // directly, not through the HTTP client.
        using var scope = factory.Services.CreateScope();
        var values = scope.ServiceProvider.GetRequiredService<AdditionalInfoAppService>();
        await values.SaveAsync("Patient", patient, [new() { AdditionalInfoTypeId = Guid.Parse(weight), AdditionalInfoValue = "70" }, new() { AdditionalInfoTypeId = Guid.Parse(smoker), AdditionalInfoValue = "no" }]);
        // This save names only Weight, and afterwards Smoker's value is gone, so a save replaces
        // the patient's whole set rather than merging into it.
        await values.SaveAsync("Patient", patient, [new() { AdditionalInfoTypeId = Guid.Parse(weight), AdditionalInfoValue = "72" }]);
        var stored = (await values.GetListAsync(new AdditionalInfoGetListDto { EntityTypeId = patient })).Value.Items;
        // Assert.Single fails unless exactly one value remains. The is var pattern always matches
        // and only names the item for the tuple, and patient obligatoriness 1 reads back as
        // Required.
        Assert.Equal(("Weight", "72", Enums.ObligatorinessEnum.Required), Assert.Single(stored) is var x ? (x.AdditionalInfoTypeName, x.AdditionalInfoValue, x.Obligatoriness) : default);
    }

    /// <summary>
    /// The prefix is the page's form model name. Id goes unprefixed and only on edits, and a null
    /// image sends no file part.
    /// </summary>
    private static async Task PostAnnouncementAsync(HttpClient client, string page, string prefix, string title, byte[] image, string id = null)
    {
        var fields = new Dictionary<string, string> { [prefix + ".Title"] = title, [prefix + ".Description"] = "Text of " + title };
        if (id != null)
        {
            fields["Id"] = id;
        }
        var response = await PostModalAsync(client, page, fields, image == null ? [] : [(prefix + ".Image", "offer.png", image)]);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }

    [Fact]
    public async Task Announcements_keep_their_images_through_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        async Task<JsonElement[]> ListAsync() => (await CallOkAsync(client, "announcement/get-list", new { input = new { maxResultCount = 10 } })).GetProperty("items").EnumerateArray().ToArray();
        await PostAnnouncementAsync(client, "/Announcement/CreateModal", "CreateAnnouncement", "Offer", Png);
        await PostAnnouncementAsync(client, "/Announcement/CreateModal", "CreateAnnouncement", "Notice", null);
        var list = await ListAsync();
        Assert.Equal(["Notice", "Offer"], list.Select(x => x.GetProperty("title").GetString()));
        Assert.Equal(JsonValueKind.Null, list[0].GetProperty("imageUrl").ValueKind);
        var offerImage = list[1].GetProperty("imageUrl").GetString();
        Assert.Equal(Png, await client.GetByteArrayAsync(offerImage));

        var offer = Id(list[1]);
        // Offer is renamed with no file, and the later check expects its earlier image URL to be
        // kept.
        await PostAnnouncementAsync(client, "/Announcement/EditModal?id=" + offer, "UpdateAnnouncement", "Offer extended", null, offer);
        var notice = Id(list[0]);
        Assert.Contains("value=\"Notice\"", await client.GetStringAsync("/Announcement/EditModal?id=" + notice));
        await PostAnnouncementAsync(client, "/Announcement/EditModal?id=" + notice, "UpdateAnnouncement", "Notice", Png, notice);

        list = await ListAsync();
        // The indices are reused after the reload, which holds while Notice still sorts before
        // Offer extended.
        Assert.Equal(("Offer extended", offerImage), (list[1].GetProperty("title").GetString(), list[1].GetProperty("imageUrl").GetString()));
        Assert.Equal(Png, await client.GetByteArrayAsync(list[0].GetProperty("imageUrl").GetString()));
    }
}
