// Stand-in for the AbpExt branch-authority module: the roles a user holds at each branch, kept in
// the identity stand-in's database.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Services;
using Volo.Abp.Identity.Web;

namespace AbpExt.BranchAuthority;

public class UserBranchRole
{
    public Guid Id { get; set; }
    public Guid UserId { get; set; }
    public Guid BranchId { get; set; }
    public string RoleName { get; set; }
}

public class UserBranchRoleDto
{
    public Guid BranchId { get; set; }
    public string RoleName { get; set; }
}

public interface IUserBranchRoleAppService : IApplicationService
{
    Task<List<UserBranchRoleDto>> GetUserBranchRolesAsync(Guid userId);
    Task SetUserBranchRolesAsync(Guid userId, List<UserBranchRoleDto> roles);
    Task<List<Guid>> GetBranchUserIdsAsync(Guid branchId);
}

[Microsoft.AspNetCore.Authorization.Authorize]
public class UserBranchRoleAppService(IdentityStoreDbContext db) : ApplicationService, IUserBranchRoleAppService
{
    public async Task<List<UserBranchRoleDto>> GetUserBranchRolesAsync(Guid userId)
        => await db.UserBranchRoles.Where(x => x.UserId == userId).Select(x => new UserBranchRoleDto { BranchId = x.BranchId, RoleName = x.RoleName }).ToListAsync();

    /// <summary>The user's branch roles become these, in place of the earlier ones.</summary>
    public async Task SetUserBranchRolesAsync(Guid userId, List<UserBranchRoleDto> roles)
    {
        db.UserBranchRoles.RemoveRange(db.UserBranchRoles.Where(x => x.UserId == userId));
        db.UserBranchRoles.AddRange(roles.Select(x => new UserBranchRole { Id = Guid.NewGuid(), UserId = userId, BranchId = x.BranchId, RoleName = x.RoleName }));
        await db.SaveChangesAsync();
    }

    public async Task<List<Guid>> GetBranchUserIdsAsync(Guid branchId)
        => await db.UserBranchRoles.Where(x => x.BranchId == branchId).Select(x => x.UserId).Distinct().ToListAsync();
}
