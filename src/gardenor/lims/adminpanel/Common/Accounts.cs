using Microsoft.AspNetCore.Identity;

namespace gardenor.lims.adminpanel.Common;

/// <summary>The accounts of lab users and doctors, through the user manager; an identity error is a failed result.</summary>
public static class Accounts
{
    public static Result ToResult(this IdentityResult result)
        => result.Succeeded ? Result.Ok() : Result.Fail(string.Join(" ", result.Errors.Select(e => e.Description)));

    public static async Task<Result<Guid>> CreateAccountAsync(this UserManager<IdentityUser> users, string userName, string email, string phoneNumber, bool lockoutEnabled, string password)
    {
        var account = new IdentityUser(userName ?? "") { Email = email, PhoneNumber = phoneNumber, LockoutEnabled = lockoutEnabled };
        var created = (await users.CreateAsync(account, password ?? "")).ToResult();
        if (created.IsSuccess)
        {
            // CreateAsync switches lockout on for every new account: the account keeps the value given.
            await users.SetLockoutEnabledAsync(account, lockoutEnabled);
        }
        return created.IsSuccess ? Guid.Parse(account.Id) : created;
    }

    public static async Task<Result> UpdateAccountAsync(this UserManager<IdentityUser> users, IdentityUser account, string userName, string email, string phoneNumber, bool lockoutEnabled)
    {
        (account.UserName, account.Email, account.PhoneNumber, account.LockoutEnabled) = (userName, email, phoneNumber, lockoutEnabled);
        return (await users.UpdateAsync(account)).ToResult();
    }
}
