/*
 * Checks the page shell: anonymous visitors are sent to sign-in, and the layout and menu render
 * for the admin and for a user holding one permission. It also checks the account links, logout,
 * and a login link shown only to anonymous visitors. Clients come from the shared factory:
 * anonymous, signed in as admin, or signed in with a single named permission.
 */
using System.Net;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>Start, sign-in, layout, menus and toolbar.</summary>
public class ShellTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    [Fact]
    public async Task Signed_out_home_leads_to_sign_in_and_signed_in_home_shows_layout()
    {
        var anonymous = factory.AnonymousClient();
        var response = await anonymous.GetAsync("/");
        // The final request path shows where the redirects ended, here on the sign-in page.
        Assert.Equal("/Account/Login", response.RequestMessage!.RequestUri!.AbsolutePath);

        var client = await factory.SignedInClientAsync();
        var home = await client.GetStringAsync("/");
        Assert.Contains("id=\"main-menu\"", home);
        Assert.Contains("Welcome", home);
    }

    [Fact]
    public async Task Admin_sees_every_menu_item()
    {
        var home = await (await factory.SignedInClientAsync()).GetStringAsync("/");
        string[] texts =
        [
            "Admin", "Settings", "Tenants", "Users",
            "User management", "Roles", "Lab users", "Doctors", "Patients", "Phlebotomists",
            "Finance", "Main price lists", "Insurance providers",
            "Configurations", "Additional info types", "Branches", "Countries", "Currency", "Identity types",
            "Nationalities", "Offers and announcements", "Organizations", "Provider categories", "Services",
            "Specialties", "Tags", "Titles", "Patient locations", "Refund reasons", "Referring facilities"
        ];
        foreach (var text in texts)
        {
            // Each label is matched with the closing icon tag before it and the link's closing tag
            // after it, so a word inside a longer label does not count.
            Assert.Contains($"</i> {text}</a>", home);
        }
        // The label Administration must not appear anywhere on the page.
        Assert.DoesNotContain("Administration", home);
    }

    [Fact]
    public async Task User_with_only_country_permission_sees_only_countries()
    {
        var home = await (await factory.SignedInWithPermissionAsync("geo", "Adminpanel.Country")).GetStringAsync("/");
        // The menu is cut from the main-menu marker to the toolbar marker, so toolbar links are
        // not counted.
        var menu = home[home.IndexOf("id=\"main-menu\"")..home.IndexOf("id=\"main-toolbar\"")];
        Assert.Contains("</i> Configurations</a>", menu);
        Assert.Contains("href=\"/Country\"", menu);
        // Split yields one more piece than there are "</a>" closings, so this counts exactly two
        // links: the Configurations group and the Countries link.
        Assert.Equal(2, menu.Split("</a>").Length - 1);
    }

    [Fact]
    public async Task User_menu_links_my_account_to_the_sign_in_server_and_logout_signs_out()
    {
        var client = await factory.SignedInClientAsync();
        var home = await client.GetStringAsync("/");
        // My account opens the sign-in server's manage page in a new tab.
        Assert.Contains("href=\"http://127.0.0.1:5080/Account/Manage\" target=\"_blank\"", home);

        // After logout, both the logout response and a later home request end on the login page,
        // so the client is no longer signed in.
        var afterLogout = await client.GetAsync("/Account/Logout");
        Assert.Equal("/Account/Login", afterLogout.RequestMessage!.RequestUri!.AbsolutePath);
        Assert.Equal("/Account/Login", (await client.GetAsync("/")).RequestMessage!.RequestUri!.AbsolutePath);
    }

    [Fact]
    public async Task Login_link_is_shown_to_anonymous_visitors_only()
    {
        // This page answers anonymous visitors with 200 instead of redirecting, so its layout can
        // carry the login link.
        var anonymous = await factory.AnonymousClient().GetAsync("/MainPriceListService");
        Assert.Equal(HttpStatusCode.OK, anonymous.StatusCode);
        Assert.Contains("id=\"login-link\"", await anonymous.Content.ReadAsStringAsync());

        var signedIn = await (await factory.SignedInClientAsync()).GetStringAsync("/MainPriceListService");
        Assert.DoesNotContain("id=\"login-link\"", signedIn);
    }
}
