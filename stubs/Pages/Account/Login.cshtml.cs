// Stand-in sign-in page of the sign-in server: user name and password against ASP.NET Core Identity.
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Account.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Volo.Abp.Account.Web.Pages.Account;

public class LoginModel(SignInManager<IdentityUser> signInManager) : AbpPageModel
{
    [BindProperty]
    public string UserName { get; set; }

    [BindProperty]
    public string Password { get; set; }

    [BindProperty(SupportsGet = true)]
    public string ReturnUrl { get; set; }

    public string Error { get; set; }

    public void OnGet()
    {
        LocalizationResourceType = typeof(AccountResource);
    }

    public async Task<IActionResult> OnPostAsync()
    {
        LocalizationResourceType = typeof(AccountResource);
        // Only a user name is taken, the cookie never persists and failures never lock the
        // account, unlike ABP's page, which also accepts an email address and offers remember-me
        // and lockout.
        var result = await signInManager.PasswordSignInAsync(UserName ?? "", Password ?? "", false, false);
        if (!result.Succeeded)
        {
            Error = L["InvalidUserNameOrPassword"];
            return Page();
        }
        return LocalRedirect(Url.IsLocalUrl(ReturnUrl) ? ReturnUrl : "~/");
    }
}

public class LogoutModel(SignInManager<IdentityUser> signInManager) : AbpPageModel
{
    public async Task<IActionResult> OnGetAsync()
    {
        await signInManager.SignOutAsync();
        return LocalRedirect("~/");
    }
}
