/*
 * Drives the doctor, patient and nurse modals through a signed-in client. App service calls do the
 * setup and lookups, HTML form posts do the saving, and string checks run on the rendered pages.
 * AddressAsync builds the country, state, city and region chain that a doctor's Address refers to
 * by region id. Doctor builds the baseline create-form fields, which tests then overwrite or
 * remove. Because one fixture serves every test in the class, each test uses its own names and
 * finds its rows by name in get-list results.
 */
using System.Net;
using System.Text.Json;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>Doctors and patients through their modals, with the address and additional info widgets.</summary>
public class PersonTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    /// <summary>
    /// Each level is created with the id of the level above, so these calls must run in this order.
    /// All names come from the one argument: "Oman" gives "Oman state", "Oman city" and "Oman
    /// region", the texts the edit page is later searched for. Only two ids are returned: the
    /// country id to check the first dropdown, and the region id to fill a doctor's Address.
    /// </summary>
    private static async Task<(string Country, string Region)> AddressAsync(HttpClient client, string name)
    {
        var country = Id(await CallOkAsync(client, "country/create", new { input = new { name } }));
        var state = Id(await CallOkAsync(client, "state/create", new { input = new { countryId = country, name = name + " state" } }));
        var city = Id(await CallOkAsync(client, "city/create", new { input = new { stateId = state, name = name + " city" } }));
        return (country, Id(await CallOkAsync(client, "region/create", new { input = new { cityId = city, name = name + " region" } })));
    }

    /// <summary>
    /// Address is a JSON object naming only the region and a street line, so any page showing it
    /// must rebuild the country, state and city from the region. The list fields go as empty JSON
    /// arrays. FinancialDisclosureType 3 is later read back unchanged after an edit.
    /// </summary>
    private static Dictionary<string, string> Doctor(string userName, string region) => new()
    {
        ["Doctor.Name"] = "Omar", ["Doctor.UserName"] = userName, ["Doctor.Email"] = userName + "@lab.test", ["Doctor.Password"] = "Secret123!",
        ["Address"] = $"{{\"regionId\":\"{region}\",\"addressLine\":\"12 Main St\"}}", ["AddionalInfo"] = "[]", ["Specialties"] = "[]", ["PritavikUsers"] = "[]",
        ["FinancialDisclosureType"] = "3", ["Doctor.FinancialDisclosureValue"] = "20"
    };

    [Fact]
    public async Task Address_widget_is_empty_on_a_new_record_and_preselects_a_stored_chain()
    {
        var client = await factory.SignedInClientAsync();
        var (country, region) = await AddressAsync(client, "Oman");
        // A new record lists the countries but no dependent level, so no state name may appear
        // before a country is chosen.
        var create = await client.GetStringAsync("/UserManagement/Doctor/CreateDoctor");
        Assert.Contains($"<option value=\"{country}\">Oman</option>", create);
        Assert.DoesNotContain("Oman state", create);
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/UserManagement/Doctor/CreateDoctor", Doctor("dr.widget", region))).StatusCode);
        // The doctor's row is found by its user name among up to 50 rows; Single fails the test if
        // the name is missing or appears twice.
        var doctor = Id((await CallOkAsync(client, "doctor/get-list", new { input = new { maxResultCount = 50 } })).GetProperty("items").EnumerateArray().Single(x => x.GetProperty("userName").GetString() == "dr.widget"));
        var edit = await client.GetStringAsync("/UserManagement/Doctor/EditDoctor?Id=" + doctor);
        // All four levels must render as selected options, which shows the whole chain is rebuilt
        // from the stored region alone.
        foreach (var name in new[] { "Oman", "Oman state", "Oman city", "Oman region" })
        {
            Assert.Contains($"selected=\"selected\">{name}</option>", edit);
        }
    }

    [Fact]
    public async Task Doctors_list_create_with_specialties_users_address_photo_and_additional_info_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        var (_, region) = await AddressAsync(client, "Peru");
        var specialty = Id(await CallOkAsync(client, "specialty/create", new { input = new { name = "Cardiology" } }));
        var hours = Id(await CallOkAsync(client, "additional-info-type/create", new { input = new { name = "Hours", doctorObligatoriness = 1 } }));
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/UserManagement/PritavikUser/CreatePritavikUser", new()
        {
            ["PritavikUser.UserName"] = "nurse", ["PritavikUser.Email"] = "nurse@lab.test", ["PritavikUser.Password"] = "Secret123!", ["AddionalInfo"] = "[]"
        })).StatusCode);
        // Takes the first row's userId, not its record id, because the doctor's PritavikUsers
        // entry carries that value; the next check confirms the doctor form offers the nurse by
        // name.
        var nurse = (await CallOkAsync(client, "pritavik-user/get-list", new { input = new { maxResultCount = 10 } })).GetProperty("items")[0].GetProperty("userId").GetString();
        Assert.Contains(">nurse</option>", await client.GetStringAsync("/UserManagement/Doctor/CreateDoctor"));

        // The baseline fields are reused and the three JSON list fields replaced, each with a
        // one-element array keyed by the id name the form reads.
        var fields = Doctor("dr.house", region);
        (fields["Specialties"], fields["PritavikUsers"]) = ($"[{{\"specialtyId\":\"{specialty}\"}}]", $"[{{\"pritavikUserId\":\"{nurse}\"}}]");
        fields["AddionalInfo"] = $"[{{\"additionalInfoTypeId\":\"{hours}\",\"additionalInfoValue\":\"9-5\"}}]";
        // The photo is sent as a file part named UserPhoto next to the form fields.
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/UserManagement/Doctor/CreateDoctor", fields, ("UserPhoto", "photo.png", Png))).StatusCode);
        // A second create with the same user name must fail with 400 and the duplicate message.
        var taken = await PostModalAsync(client, "/UserManagement/Doctor/CreateDoctor", Doctor("dr.house", region));
        Assert.Equal(HttpStatusCode.BadRequest, taken.StatusCode);
        Assert.Contains("is already taken", await taken.Content.ReadAsStringAsync());

        var id = Id((await CallOkAsync(client, "doctor/get-list", new { input = new { maxResultCount = 50 } })).GetProperty("items").EnumerateArray().Single(x => x.GetProperty("userName").GetString() == "dr.house"));
        var edit = await client.GetStringAsync("/UserManagement/Doctor/EditDoctor?Id=" + id);
        Assert.Contains($"<option selected=\"selected\" value=\"{specialty}\">Cardiology</option>", edit);
        Assert.Contains($"<option selected=\"selected\" value=\"{nurse}\">nurse</option>", edit);
        Assert.Contains(">photo.png</a>", edit);
        Assert.Contains("value=\"9-5\"", edit);
        // The hidden IsActive input with value false is what an unchecked checkbox falls back to;
        // the edit markup must contain it.
        Assert.Contains("<input name=\"Doctor.IsActive\" type=\"hidden\" value=\"false\"", edit);

        // The edit post keeps the remaining create fields but drops the password and additional
        // info. It adds the record Id and a surname, marks the stored photo deleted, clears the
        // specialties and sets IsActive false. A signature image goes as a file part.
        fields.Remove("Doctor.Password");
        fields.Remove("AddionalInfo");
        (fields["Id"], fields["Doctor.SurName"], fields["UserPhotoDeleted"], fields["Specialties"], fields["Doctor.IsActive"]) = (id, "House", "true", "[]", "false");
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/UserManagement/Doctor/EditDoctor?Id=" + id, fields, ("UserSignatureImageFile", "sign.png", Png))).StatusCode);
        // The stored doctor must come back inactive and with a signature. Its surname is House, it
        // has no photo and zero specialties, and its disclosure type is still 3.
        var doctor = await CallOkAsync(client, "doctor/get-update-doctor", new { id });
        Assert.False(doctor.GetProperty("isActive").GetBoolean());
        Assert.NotEqual(JsonValueKind.Null, doctor.GetProperty("signatureImage").ValueKind);
        Assert.Equal(("House", JsonValueKind.Null, 0, 3), (doctor.GetProperty("surName").GetString(), doctor.GetProperty("userPhoto").ValueKind,
            (await CallOkAsync(client, "doctor/get-doctor-specialties-ids-list", new { doctorId = id })).GetArrayLength(), doctor.GetProperty("financialDisclosureType").GetInt32()));
    }

    [Fact]
    public async Task Patients_list_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        var title = Id(await CallOkAsync(client, "title/create", new { input = new { name = "Ms" } }));
        Assert.Contains(">Ms</option>", await client.GetStringAsync("/UserManagement/Patient/CreatePatient"));
        // Local builder closing over the title id; Address is an empty JSON object, so patients
        // are saved with no address chain, and BloodGroup is sent as option value 6.
        Dictionary<string, string> Patient(string name) => new() { ["Patient.Name"] = name, ["Patient.BloodGroup"] = "6", ["Patient.TitleId"] = title, ["Address"] = "{}" };
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/UserManagement/Patient/CreatePatient", Patient("Sara"))).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/UserManagement/Patient/CreatePatient", Patient("Adam"))).StatusCode);
        // An empty name is refused with 400 and the validation message.
        var refused = await PostModalAsync(client, "/UserManagement/Patient/CreatePatient", Patient(""));
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Contains("name is required.", await refused.Content.ReadAsStringAsync());

        var list = (await CallOkAsync(client, "patient/get-list", new { input = new { maxResultCount = 10 } })).GetProperty("items");
        // Adam is expected before Sara, the reverse of creation order, so list[1] below is Sara's
        // row.
        Assert.Equal(["Adam", "Sara"], list.EnumerateArray().Select(x => x.GetProperty("name").GetString()));
        var sara = Id(list[1]);
        var edit = await client.GetStringAsync("/UserManagement/Patient/EditPatient?Id=" + sara);
        // The edit page must reselect the stored blood group 6 and the title.
        Assert.Contains("<option selected=\"selected\" value=\"6\">", edit);
        Assert.Contains($"<option selected=\"selected\" value=\"{title}\">Ms</option>", edit);
        // The edit reuses the create fields plus the Id and a surname. The photo goes under the
        // part name UserPhotoFile, not the doctor form's UserPhoto.
        var fields = Patient("Sara");
        (fields["Id"], fields["Patient.SurName"]) = (sara, "Khan");
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/UserManagement/Patient/EditPatient?Id=" + sara, fields, ("UserPhotoFile", "sara.png", Png))).StatusCode);
        var patient = await CallOkAsync(client, "patient/get-update-patient", new { id = sara });
        Assert.Equal("Khan", patient.GetProperty("surName").GetString());
        Assert.NotEqual(JsonValueKind.Null, patient.GetProperty("userPhoto").ValueKind);
    }
}
