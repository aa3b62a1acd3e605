using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using gardenor.lims.adminpanel.Web.Pages;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Identity;
using Volo.Abp.Users;

namespace gardenor.lims.adminpanel.Web.Pages.Identity.Roles;

/// <summary>
/// Edits the list of roles whose permissions this role may change. The list is stored as role names
/// joined by commas in the role's "ChangesOnOtherRolePermissions" extra property.
/// </summary>
public class ChangesOnOtherRolePermissionsModalModel : adminpanelPageModel
{
    protected IIdentityRoleAppService IdentityRoleAppService { get; }

    [BindProperty]
    public AssignedRoleViewModel[] Roles { get; set; } = Array.Empty<AssignedRoleViewModel>();

    [BindProperty]
    public IdentityRoleDto Role { get; set; } = new IdentityRoleDto();

    public ChangesOnOtherRolePermissionsModalModel(IIdentityRoleAppService identityRoleAppService)
    {
        IdentityRoleAppService = identityRoleAppService;
    }

    public async Task OnGetAsync(Guid id, string roleName)
    {
        var roles = (await IdentityRoleAppService.GetAllListAsync()).Items.ToList();

        Role = await IdentityRoleAppService.GetAsync(id);

        // A role that never had the property set returns null and is treated as an empty list.
        var assignedRoles = Role.GetProperty<string>("ChangesOnOtherRolePermissions");

        // Splitting on commas means role names must not contain a comma. For example, "lab,clerk"
        // becomes ["lab", "clerk"].
        var changesOnOtherRolePermissions = assignedRoles == null 
            ? new List<string>()
            : assignedRoles.Split(',').ToList();


        // Roles other than admin never see the admin row, so they can't give themselves rights
        // over admin. The stored name decides, not the one in the query.
        if (Role.Name != "admin") roles.RemoveAll(x => x.Name == "admin");

        // When editing admin, every row is disabled. On any other role, only that role's own row
        // is disabled.
        Roles = roles.Select(x => new AssignedRoleViewModel
        {
            Name = x.Name,
            IsAssigned = changesOnOtherRolePermissions.Contains(x.Name),
            Disabled = Role.Name == "admin" || Role.Name == x.Name
        }).ToArray();
    }

    public virtual async Task<NoContentResult> OnPostAsync()
    {
        ValidateModel();

        var input = new IdentityRoleUpdateDto
        {
            Name = Role.Name,
            IsDefault = Role.IsDefault,
            IsPublic = Role.IsPublic
        };

        // The rows disabled for the stored role are saved as assigned. So admin always keeps every
        // listed role, every role keeps itself, and no other role gets the admin row.
        var role = await IdentityRoleAppService.GetAsync(Role.Id);
        input.SetProperty("ChangesOnOtherRolePermissions", Roles
                                                            .Where(r => role.Name == "admin" || r.Name == role.Name || r.IsAssigned && r.Name != "admin")
                                                            .Select(r => r.Name).ToList()
                                                            .JoinAsString(","));

        // Name, IsDefault and IsPublic are sent back unchanged, because the update replaces them
        // along with the extra property.
        await IdentityRoleAppService.UpdateAsync(Role.Id, input);
        return NoContent();
    }
}

public class AssignedRoleViewModel
{
    [Required]
    [HiddenInput]
    public string Name { get; set; }

    public bool IsAssigned { get; set; }

    public bool Disabled { get; set; }
}
