/*
 * Manages lab users as two linked parts: an identity account handled through UserManager and a
 * record in the app database. Creation makes the account first and stores the record with its id;
 * reading and updating find the record by its own id, then the account by the record's UserId.
 * Lists and select lists load both sides and keep only users present on both. Additional info is
 * saved after the record under the entity type User. The select lists need only an authenticated
 * user, as they carry no policy of their own.
 */
using AbpExt.BranchAuthority;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.PritavikUser;

/// <summary>Lab users: an account, created and changed through the user manager, beside the lab user's own record.</summary>
[Authorize]
public class PritavikUserAppService : ApplicationService, IPritavikUserAppService
{
    /// <summary>
    /// The entity type under which lab users' additional info is stored.
    /// </summary>
    public const string EntityType = "User";
    private readonly adminpanelDbContext db;
    private readonly UserManager<IdentityUser> users;
    private readonly AdditionalInfoAppService additionalInfo;
    private readonly IUserBranchRoleAppService branchRoles;

    public PritavikUserAppService(adminpanelDbContext db, UserManager<IdentityUser> users, AdditionalInfoAppService additionalInfo, IUserBranchRoleAppService branchRoles)
    {
        this.db = db;
        this.users = users;
        this.additionalInfo = additionalInfo;
        this.branchRoles = branchRoles;
        LocalizationResource = typeof(adminpanelResource);
    }

    [Authorize("Adminpanel.PritavikUser")]
    public async Task<PagedResultDto<PritavikUserDto>> GetListAsync(PritavikUserGetListDto input)
    {
        // Identity account ids are strings, so the records' UserIds are turned into strings before
        // they are intersected and compared.
        var ids = (await db.PritavikUsers.Select(x => x.UserId).ToListAsync()).Select(x => x.ToString());
        if (!string.IsNullOrWhiteSpace(input.RoleName))
        {
            // Each filter narrows the set. Example: records for accounts A, B and C, role members
            // B, C and D, and branch users C leave only C.
            ids = ids.Intersect((await users.GetUsersInRoleAsync(input.RoleName)).Select(x => x.Id));
        }
        if (input.BranchId.HasValue)
        {
            ids = ids.Intersect((await branchRoles.GetBranchUserIdsAsync(input.BranchId.Value)).Select(x => x.ToString()));
        }
        // Account ids are parsed as Guids, so an account id that is not a Guid string makes this
        // throw.
        var accounts = await users.Users.Where(x => ids.Contains(x.Id)).ToDictionaryAsync(x => Guid.Parse(x.Id));
        // Records whose account is missing or filtered out are dropped; several records pointing
        // at the same account each produce a row.
        var rows = (await db.PritavikUsers.ToListAsync()).Where(x => accounts.ContainsKey(x.UserId)).Select(x => new PritavikUserDto
        {
            Id = x.Id, UserId = x.UserId, UserName = accounts[x.UserId].UserName, Email = accounts[x.UserId].Email,
            GivenName = x.GivenName, LastName = x.LastName, IsActive = x.IsActive, IsPhlebotomist = x.IsPhlebotomist
        });
        // Sorting and paging run in memory, with UserName as the default column.
        return rows.AsQueryable().PagedAndSorted(input, nameof(PritavikUserDto.UserName));
    }

    [Authorize("Adminpanel.PritavikUser.Create")]
    public async Task<Result<Guid>> CreatePritavikUserAsync(CreatePritavikUserDto input)
    {
        // The account is made first because the record stores its id; a failed account returns its
        // errors and no record is written.
        var account = await users.CreateAccountAsync(input.UserName, input.Email, input.PhoneNumber, input.LockoutEnabled, input.Password);
        if (account.IsFailed)
        {
            return account.ToResult();
        }
        // Maps the input onto a record whose Id and UserId are already set.
        var record = ObjectMapper.Map(input, new PritavikUser { Id = Guid.NewGuid(), UserId = account.Value });
        db.PritavikUsers.Add(record);
        await db.SaveChangesAsync();
        await additionalInfo.SaveAsync(EntityType, record.Id, input.AdditionalInfo);
        return record.Id;
    }

    [Authorize("Adminpanel.PritavikUser.Update")]
    public async Task<Result<UpdatePritavikUserDto>> GetUpdatePritavikUserAsync(Guid id)
    {
        var record = await db.PritavikUsers.FindAsync(id);
        // A missing record and a record whose account is gone give the same not-found result.
        var account = record == null ? null : await users.FindByIdAsync(record.UserId.ToString());
        if (account == null)
        {
            return Result.Fail(L["PritavikUser:NotFound"]);
        }
        var dto = ObjectMapper.Map<PritavikUser, UpdatePritavikUserDto>(record);
        (dto.UserName, dto.Email, dto.PhoneNumber, dto.LockoutEnabled) = (account.UserName, account.Email, account.PhoneNumber, account.LockoutEnabled);
        return dto;
    }

    /// <summary>A user may not edit his own account; a photo or signature of Guid.Empty is cleared.</summary>
    [Authorize("Adminpanel.PritavikUser.Update")]
    public async Task<Result> UpdatePritavikUserAsync(Guid id, UpdatePritavikUserDto input)
    {
        var record = await db.PritavikUsers.FindAsync(id);
        var account = record == null ? null : await users.FindByIdAsync(record.UserId.ToString());
        if (account == null)
        {
            return Result.Fail(L["PritavikUser:NotFound"]);
        }
        // Blocks editing the record tied to the signed-in account; it is checked after the lookup,
        // so an unknown id still reports not-found.
        if (record.UserId == CurrentUser.Id)
        {
            return Result.Fail(L["PritavikUser:CannotEditOwnAccount"]);
        }
        // The account is updated before the record; if that fails, the failure is returned and the
        // record is left unchanged.
        var updated = await users.UpdateAccountAsync(account, input.UserName, input.Email, input.PhoneNumber, input.LockoutEnabled);
        if (updated.IsFailed)
        {
            return updated;
        }
        input.UserPhoto = input.UserPhoto == Guid.Empty ? null : input.UserPhoto;
        input.SignatureImage = input.SignatureImage == Guid.Empty ? null : input.SignatureImage;
        ObjectMapper.Map<CreateUpdatePritavikUserDto, PritavikUser>(input, record);
        await db.SaveChangesAsync();
        await additionalInfo.SaveAsync(EntityType, record.Id, input.AdditionalInfo);
        return Result.Ok();
    }

    /// <summary>A new password for the account (input.Id), as an administrator sets it.</summary>
    [Authorize("Adminpanel.PritavikUser.Update")]
    public async Task<Result> ResetPasswordAsync(ResetPasswordDto input)
    {
        var account = await users.FindByIdAsync(input.Id.ToString());
        if (account == null)
        {
            return Result.Fail(L["PritavikUser:NotFound"]);
        }
        // A freshly generated token is used at once, so the old password is not needed; identity
        // errors come back as the failed result.
        return (await users.ResetPasswordAsync(account, await users.GeneratePasswordResetTokenAsync(account), input.NewPassword)).ToResult();
    }

    /// <summary>Lab users by account id.</summary>
    public async Task<Result<List<SelectTwoDto<Guid>>>> GetSelectTwoPritavikUserListAsync()
        => (await NamesAsync()).Select(x => new SelectTwoDto<Guid> { Id = x.Key, Text = x.Value }).ToList();

    /// <summary>Lab users by user name.</summary>
    public async Task<Result<List<SelectTwoDto<string>>>> GetPritavikUserNameSelectListAsync()
        => (await NamesAsync()).Select(x => new SelectTwoDto<string> { Id = x.Value, Text = x.Value }).ToList();

    private async Task<List<KeyValuePair<Guid, string>>> NamesAsync()
    {
        // Only accounts that have a record are listed, sorted by user name; records without an
        // account are left out.
        var ids = (await db.PritavikUsers.Select(x => x.UserId).ToListAsync()).Select(x => x.ToString()).ToList();
        return (await users.Users.Where(x => ids.Contains(x.Id)).ToListAsync()).OrderBy(x => x.UserName)
            .Select(x => new KeyValuePair<Guid, string>(Guid.Parse(x.Id), x.UserName)).ToList();
    }
}
