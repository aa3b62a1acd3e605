// Stand-in for ABP Identity's role application service, over ASP.NET Core Identity's role manager.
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
        public bool IsStatic { get; set; }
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
            var dto = new IdentityRoleDto { Id = Guid.Parse(role.Id), Name = role.Name, IsStatic = role.Name == "admin" };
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
