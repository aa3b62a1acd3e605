// Stand-in for ABP Identity's role and user application services, over ASP.NET Core Identity's
// managers, and its users and roles page models.
// Extra properties of a role are kept as its "ExtraProperty:{name}" role claims.
using System.Security.Claims;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.ObjectExtending;

namespace Volo.Abp.Identity
{
    public static class IdentityPermissions
    {
        public static class Roles
        {
            public const string Default = "AbpIdentity.Roles";
        }

        public static class Users
        {
            public const string Default = "AbpIdentity.Users";
        }
    }

    public class IdentityRoleDto : ExtensibleEntityDto<Guid>
    {
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsPublic { get; set; }
    }

    public class IdentityRoleUpdateDto : ExtensibleObject
    {
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsPublic { get; set; }
    }

    public interface IIdentityRoleAppService : IApplicationService
    {
        Task<ListResultDto<IdentityRoleDto>> GetAllListAsync();
        Task<IdentityRoleDto> GetAsync(Guid id);
        Task<IdentityRoleDto> UpdateAsync(Guid id, IdentityRoleUpdateDto input);
    }

    /// <summary>
    /// Only a signed-in user is required, whereas ABP's role service requires the AbpIdentity.Roles
    /// permission, and AbpIdentity.Roles.Update for updates.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    public class IdentityRoleAppService(RoleManager<IdentityRole> roleManager) : ApplicationService, IIdentityRoleAppService
    {
        private const string ExtraPropertyPrefix = "ExtraProperty:";

        public async Task<ListResultDto<IdentityRoleDto>> GetAllListAsync()
        {
            var roles = await roleManager.Roles.OrderBy(r => r.Name).ToListAsync();
            var dtos = new List<IdentityRoleDto>();
            foreach (var role in roles)
            {
                dtos.Add(await MapAsync(role));
            }
            return new ListResultDto<IdentityRoleDto>(dtos);
        }

        public async Task<IdentityRoleDto> GetAsync(Guid id) => await MapAsync(await FindAsync(id));

        /// <summary>
        /// IsDefault and IsPublic in the input are ignored and MapAsync never sets them, so they
        /// always read false. ABP, by contrast, stores both on the role.
        /// </summary>
        public async Task<IdentityRoleDto> UpdateAsync(Guid id, IdentityRoleUpdateDto input)
        {
            var role = await FindAsync(id);
            if (role.Name != input.Name)
            {
                Check((await roleManager.SetRoleNameAsync(role, input.Name)));
                Check(await roleManager.UpdateAsync(role));
            }
            var claims = await roleManager.GetClaimsAsync(role);
            foreach (var property in input.ExtraProperties)
            {
                foreach (var old in claims.Where(c => c.Type == ExtraPropertyPrefix + property.Key))
                {
                    Check(await roleManager.RemoveClaimAsync(role, old));
                }
                if (property.Value != null)
                {
                    Check(await roleManager.AddClaimAsync(role, new Claim(ExtraPropertyPrefix + property.Key, property.Value.ToString())));
                }
            }
            return await MapAsync(role);
        }

        /// <summary>
        /// An unknown id throws UserFriendlyException here, whereas ABP's role service throws
        /// EntityNotFoundException.
        /// </summary>
        private async Task<IdentityRole> FindAsync(Guid id)
            => await roleManager.FindByIdAsync(id.ToString()) ?? throw new UserFriendlyException("There is no role with id " + id);

        private static void Check(IdentityResult result)
        {
            if (!result.Succeeded)
            {
                throw new UserFriendlyException(string.Join(" ", result.Errors.Select(e => e.Description)));
            }
        }

        private async Task<IdentityRoleDto> MapAsync(IdentityRole role)
        {
            var dto = new IdentityRoleDto { Id = Guid.Parse(role.Id), Name = role.Name };
            foreach (var claim in await roleManager.GetClaimsAsync(role))
            {
                if (claim.Type.StartsWith(ExtraPropertyPrefix))
                {
                    dto.ExtraProperties[claim.Type.Substring(ExtraPropertyPrefix.Length)] = claim.Value;
                }
            }
            return dto;
        }
    }
}

namespace Volo.Abp.Identity
{
    public class IdentityUserDto : EntityDto<Guid>
    {
        public string UserName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }

    public class GetIdentityUsersInput : PagedAndSortedResultRequestDto
    {
        public string Filter { get; set; }
        public Guid? RoleId { get; set; }
    }

    public interface IIdentityUserAppService : IApplicationService
    {
        Task<PagedResultDto<IdentityUserDto>> GetListAsync(GetIdentityUsersInput input);
    }

    /// <summary>The accounts, over the user manager: those whose name or email holds the filter, of the role when one is given.</summary>
    [Microsoft.AspNetCore.Authorization.Authorize(IdentityPermissions.Users.Default)]
    public class IdentityUserAppService(UserManager<IdentityUser> userManager, RoleManager<IdentityRole> roleManager) : ApplicationService, IIdentityUserAppService
    {
        public async Task<PagedResultDto<IdentityUserDto>> GetListAsync(GetIdentityUsersInput input)
        {
            var role = input.RoleId.HasValue ? await roleManager.FindByIdAsync(input.RoleId.ToString()) : null;
            var users = role != null ? (await userManager.GetUsersInRoleAsync(role.Name)).AsQueryable() : userManager.Users;
            if (!string.IsNullOrWhiteSpace(input.Filter))
            {
                users = users.Where(x => x.UserName.Contains(input.Filter) || x.Email.Contains(input.Filter));
            }
            // Always sorted by UserName: input.Sorting is ignored, unlike ABP, which sorts by it.
            var list = users.OrderBy(x => x.UserName).ToList();
            return new PagedResultDto<IdentityUserDto>(list.Count, list.Skip(input.SkipCount).Take(input.MaxResultCount)
                .Select(x => new IdentityUserDto { Id = Guid.Parse(x.Id), UserName = x.UserName, Email = x.Email, PhoneNumber = x.PhoneNumber }).ToList());
        }
    }
}

namespace Volo.Abp.Identity.Web.Pages.Identity.Users
{
    /// <summary>ABP Identity's users page model; its name is the users page's script bundle (the panel brings its own page).</summary>
    public class IndexModel : Volo.Abp.AspNetCore.Mvc.UI.RazorPages.AbpPageModel
    {
    }
}

namespace Volo.Abp.Identity.Web.Pages.Identity.Roles
{
    /// <summary>ABP Identity's roles page: a table that its script bundle fills.</summary>
    [Microsoft.AspNetCore.Authorization.Authorize(IdentityPermissions.Roles.Default)]
    public class IndexModel : Volo.Abp.AspNetCore.Mvc.UI.RazorPages.AbpPageModel
    {
        public void OnGet()
        {
        }
    }
}
