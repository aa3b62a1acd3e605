/*
 * Tests lab user accounts through the PritavikUser create and edit modals, posted as multipart
 * forms with optional image and document files, together with the JSON endpoints for listing,
 * reading, updating and resetting passwords. Users are then given roles per branch, and the tests
 * check how those roles drive list filters, role options, phlebotomist choices and testing unit
 * members. Helpers create a user from a user name and find one by scanning the first hundred list
 * rows, so each test uses user names that no other test uses.
 */
using System.Net;
using System.Text.Json;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>Lab users: their accounts and records through the create and edit modals, passwords and branch roles.</summary>
public class LabUserTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    /// <summary>
    /// Posts the create modal with email and given name derived from the user name; each files
    /// tuple gives the form field name, the file name and the bytes sent as a file part.
    /// </summary>
    private static async Task<HttpResponseMessage> CreateAsync(HttpClient client, string userName, string password, params (string, string, byte[])[] files)
        => await PostModalAsync(client, "/UserManagement/PritavikUser/CreatePritavikUser", new()
        {
            ["PritavikUser.UserName"] = userName, ["PritavikUser.Email"] = userName + "@lab.test", ["PritavikUser.Password"] = password,
            ["PritavikUser.GivenName"] = "Given " + userName
        }, files);

    /// <summary>
    /// Returns the items array of the user list for whatever filter object is passed.
    /// </summary>
    private static async Task<JsonElement> ListAsync(HttpClient client, object filter)
        => (await CallOkAsync(client, "pritavik-user/get-list", new { input = filter })).GetProperty("items");

    /// <summary>
    /// Finds the user by exact user name among the first 100 rows; Single throws if the name is
    /// missing or appears twice.
    /// </summary>
    private static async Task<JsonElement> UserAsync(HttpClient client, string userName)
        => (await ListAsync(client, new { maxResultCount = 100 })).EnumerateArray().Single(x => x.GetProperty("userName").GetString() == userName);

    [Fact]
    public async Task Lab_users_list_with_role_and_branch_filters_create_with_photo_and_document_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        // A short password breaks the password rules, so the reply is 400 and its text starts with
        // Passwords must.
        var weak = await CreateAsync(client, "weakling", "short");
        Assert.Equal(HttpStatusCode.BadRequest, weak.StatusCode);
        Assert.Contains("Passwords must", (await weak.Content.ReadAsStringAsync()));
        // The photo, signature and one document are sent as files under the modal's field names,
        // all with the same image bytes.
        Assert.Equal(HttpStatusCode.OK, (await CreateAsync(client, "anna", "Secret123!", ("UserPhoto", "anna.png", Png), ("SignatureImage", "sign.png", Png), ("DocumentList", "cv.png", Png))).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await CreateAsync(client, "ben", "Secret123!")).StatusCode);
        // Creating another user with a taken user name is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await CreateAsync(client, "anna", "Secret123!")).StatusCode);

        // The role is created with no permissions and given to the second user directly, while the
        // first user holds it only at a branch; the roleName filter then finds only the second
        // user and the branchId filter only the first.
        await factory.RoleAsync("phlebotomy", [], "ben");
        var branch = Id(await CallOkAsync(client, "branch/create", new { input = new { name = "Lab branch" } }));
        var anna = await UserAsync(client, "anna");
        await CallOkAsync(client, "user-branch-role/set-user-branch-roles", new { userId = anna.GetProperty("userId").GetString(), roles = new[] { new { branchId = branch, roleName = "phlebotomy" } } });
        // The list page offers the new role as a filter option.
        Assert.Contains(">phlebotomy</option>", await client.GetStringAsync("/UserManagement/PritavikUser"));
        Assert.Equal(["ben"], Names(await ListAsync(client, new { roleName = "phlebotomy", maxResultCount = 10 }), "userName"));
        Assert.Equal(["anna"], Names(await ListAsync(client, new { branchId = branch, maxResultCount = 10 }), "userName"));

        // The row's id, not its userId, addresses the edit page and the get and update calls.
        var id = Id(anna);
        var edit = await client.GetStringAsync("/UserManagement/PritavikUser/EditPritavikUser?id=" + id);
        // The edit page embeds the stored photo's original file name as JSON.
        Assert.Contains("\"OriginalName\":\"anna.png\"", edit);
        // Before editing, the user has exactly one attachment and lockout is off.
        var before = await CallOkAsync(client, "pritavik-user/get-update-pritavik-user", new { id });
        Assert.Single(before.GetProperty("attachments").EnumerateArray());
        Assert.False(before.GetProperty("lockoutEnabled").GetBoolean());
        // The edit posts back the stored photo and signature references, marks the signature
        // deleted, keeps the one attachment by its id, and sends a new photo and one more
        // attachment file.
        var edited = await PostModalAsync(client, "/UserManagement/PritavikUser/EditPritavikUser?id=" + id, new()
        {
            ["Id"] = id, ["PritavikUser.UserName"] = "anna", ["PritavikUser.Email"] = "anna@lab.test", ["PritavikUser.LastName"] = "Berg",
            ["PritavikUser.UserPhoto"] = before.GetProperty("userPhoto").GetString(), ["PritavikUser.SignatureImage"] = before.GetProperty("signatureImage").GetString(),
            ["SignatureImageDeleted"] = "true", ["AttachmentIds"] = before.GetProperty("attachments")[0].GetString()
        }, ("UserPhotoFile", "anna2.png", Png), ("AttachmentList", "id.png", Png));
        Assert.Equal(HttpStatusCode.OK, edited.StatusCode);
        var after = await CallOkAsync(client, "pritavik-user/get-update-pritavik-user", new { id });
        Assert.Equal("Berg", after.GetProperty("lastName").GetString());
        // The deleted signature reads back as null, the photo reference has changed, and the kept
        // attachment plus the new one make two.
        Assert.Equal(JsonValueKind.Null, after.GetProperty("signatureImage").ValueKind);
        Assert.NotEqual(before.GetProperty("userPhoto").GetString(), after.GetProperty("userPhoto").GetString());
        Assert.Equal(2, after.GetProperty("attachments").GetArrayLength());
    }

    [Fact]
    public async Task A_lab_user_may_not_edit_his_own_account()
    {
        var admin = await factory.SignedInClientAsync();
        Assert.Equal(HttpStatusCode.OK, (await CreateAsync(admin, "self", "Secret123!")).StatusCode);
        // The user is given the update permission through a role and then signs in with his own
        // client.
        await factory.RoleAsync("editor", ["Adminpanel.PritavikUser.Update"], "self");
        var self = await factory.SignedInClientAsync("self", "Secret123!");
        var id = Id(await UserAsync(admin, "self"));
        var (status, body) = await CallAsync(self, "pritavik-user/update-pritavik-user", new { id, input = new { userName = "self", email = "x@lab.test" } });
        // Even with the permission, updating his own record is refused with 400 and this message.
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("You can't edit your own user.", body.GetProperty("error").GetProperty("message").GetString());
    }

    [Fact]
    public async Task Reset_a_lab_users_password_then_sign_in_with_it()
    {
        var client = await factory.SignedInClientAsync();
        Assert.Equal(HttpStatusCode.OK, (await CreateAsync(client, "carl", "Secret123!")).StatusCode);
        var userId = (await UserAsync(client, "carl")).GetProperty("userId").GetString();
        // The reset page carries the user's id as a form value.
        Assert.Contains($"value=\"{userId}\"", await client.GetStringAsync($"/UserManagement/PritavikUser/ResetPasswordPritavikUser?UserId={userId}&UserName=carl"));
        // A weak new password is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await CallAsync(client, "pritavik-user/reset-password", new { input = new { id = userId, newPassword = "weak" } })).Status);
        await CallOkAsync(client, "pritavik-user/reset-password", new { input = new { id = userId, newPassword = "Changed456!" } });
        // Signing in with the new password is itself the check that the reset took effect.
        await factory.SignedInClientAsync("carl", "Changed456!");
    }

    [Fact]
    public async Task Branch_roles_are_given_at_two_branches_then_one_is_removed()
    {
        var client = await factory.SignedInClientAsync();
        Assert.Equal(HttpStatusCode.OK, (await CreateAsync(client, "dana", "Secret123!")).StatusCode);
        var userId = (await UserAsync(client, "dana")).GetProperty("userId").GetString();
        var (east, west) = (Id(await CallOkAsync(client, "branch/create", new { input = new { name = "East" } })),
            Id(await CallOkAsync(client, "branch/create", new { input = new { name = "West" } })));
        // Local helper gives the admin role at the listed branches; each call sends the full set.
        async Task SetAsync(params string[] branches) => await CallOkAsync(client, "user-branch-role/set-user-branch-roles", new { userId, roles = branches.Select(b => new { branchId = b, roleName = "admin" }) });
        await SetAsync(east, west);
        // The modal marks the admin role checked once per branch, hence two matches.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(await client.GetStringAsync($"/UserManagement/PritavikUser/BranchRoleModal?UserName=dana&PritavikUserId={userId}"), "data-role=\"admin\"\\s+checked=\"checked\"").Count);
        // Setting only the west branch drops the east one, so the east filter finds nobody and the
        // west filter finds the user.
        await SetAsync(west);
        Assert.Empty(Names(await ListAsync(client, new { branchId = east, maxResultCount = 10 }), "userName"));
        Assert.Equal(["dana"], Names(await ListAsync(client, new { branchId = west, maxResultCount = 10 }), "userName"));
    }

    [Fact]
    public async Task Phlebotomists_list_and_create_offers_only_lab_users_not_yet_phlebotomists()
    {
        var client = await factory.SignedInClientAsync();
        foreach (var name in new[] { "ella", "finn" })
        {
            Assert.Equal(HttpStatusCode.OK, (await CreateAsync(client, name, "Secret123!")).StatusCode);
        }
        var ella = (await UserAsync(client, "ella")).GetProperty("userId").GetString();
        // Before any phlebotomist exists, a new lab user is offered in the create modal.
        Assert.Contains(">ella</option>", await client.GetStringAsync("/Phlebotomist/CreateModal"));
        await CallOkAsync(client, "phlebotomist/create", new { userId = ella });
        // Making the same user a phlebotomist twice is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await CallAsync(client, "phlebotomist/create", new { userId = ella })).Status);
        var modal = await client.GetStringAsync("/Phlebotomist/CreateModal");
        // Once a phlebotomist, the user drops out of the modal's choices while the other user
        // stays.
        Assert.DoesNotContain(">ella</option>", modal);
        Assert.Contains(">finn</option>", modal);
        Assert.Equal(["ella"], Names(await CallOkAsync(client, "phlebotomist/get-list", new { input = new { maxResultCount = 10 } }), "userName"));
    }

    [Fact]
    public async Task Testing_units_list_create_with_two_users_and_edit_removing_one()
    {
        var client = await factory.SignedInClientAsync();
        var branch = Id(await CallOkAsync(client, "branch/create", new { input = new { name = "Unit branch" } }));
        // Collects userId and user name of the users given a role at the branch; the third user
        // gets no role there.
        var members = new List<object>();
        foreach (var name in new[] { "gina", "hugo", "ivan" })
        {
            Assert.Equal(HttpStatusCode.OK, (await CreateAsync(client, name, "Secret123!")).StatusCode);
            var userId = (await UserAsync(client, name)).GetProperty("userId").GetString();
            if (name != "ivan")
            {
                await CallOkAsync(client, "user-branch-role/set-user-branch-roles", new { userId, roles = new[] { new { branchId = branch, roleName = "admin" } } });
                members.Add(new { userId, userName = name });
            }
        }
        // The create page, opened with id 0, offers only users who hold a role at this branch.
        var page = await client.GetStringAsync($"/Branch/TestingUnits/CreateUpdate?BranchId={branch}&Id=0");
        Assert.Contains(">hugo</option>", page);
        Assert.DoesNotContain(">ivan</option>", page);

        // Saving with id 0 creates the unit, and the reply carries its numeric id.
        var unit = (await CallOkAsync(client, "branch/save-branch-testing-unit", new { branchId = branch, id = 0, input = new { name = "Hematology", users = members } })).GetProperty("id").GetInt64();
        // Both members show as preselected options on the unit's page.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(await client.GetStringAsync($"/Branch/TestingUnits/CreateUpdate?BranchId={branch}&Id={unit}"), "<option selected=\"selected\"").Count);
        // Saving again with the unit's id and only the first member removes the second.
        await CallOkAsync(client, "branch/save-branch-testing-unit", new { branchId = branch, id = unit, input = new { name = "Hematology", users = members.Take(1) } });
        // The list page shows the unit name next to its one remaining member.
        Assert.Contains("<td>Hematology</td><td>gina</td>", await client.GetStringAsync($"/Branch/TestingUnits?BranchId={branch}&BranchName=U"));
    }
}
