/*
 * Declares the lab user contract and DTOs: paged listing filtered by role and branch, account and
 * record creation, an edit form with its save, two select lists and a password reset.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.PritavikUser;

public interface IPritavikUserAppService : IApplicationService
{
    Task<Result<Guid>> CreatePritavikUserAsync(CreatePritavikUserDto input);
    Task<Result<List<SelectTwoDto<string>>>> GetPritavikUserNameSelectListAsync();
    Task<Result<List<SelectTwoDto<Guid>>>> GetSelectTwoPritavikUserListAsync();
    Task<Result<UpdatePritavikUserDto>> GetUpdatePritavikUserAsync(Guid id);
    Task<Result> UpdatePritavikUserAsync(Guid id, UpdatePritavikUserDto input);
    Task<PagedResultDto<PritavikUserDto>> GetListAsync(PritavikUserGetListDto input);
    Task<Result> ResetPasswordAsync(ResetPasswordDto input);
}

/// <summary>A lab user in the list: its record's id, its account and names.</summary>
public class PritavikUserDto : EntityDto<Guid>
{
    /// <summary>
    /// Id is the lab user record and UserId the account; edits take the record id, the phlebotomist
    /// service the account id.
    /// </summary>
    public Guid UserId { get; set; }
    public string UserName { get; set; }
    public string Email { get; set; }
    public string GivenName { get; set; }
    public string LastName { get; set; }
    public bool IsActive { get; set; }
    public bool IsPhlebotomist { get; set; }
}

/// <summary>The lab users holding the role (by name), and the ones holding a role at the branch.</summary>
public class PritavikUserGetListDto : PagedAndSortedResultRequestDto
{
    public string RoleName { get; set; }
    public Guid? BranchId { get; set; }
}

public class CreateUpdatePritavikUserDto
{
    /// <summary>
    /// Required; the other account fields are optional here.
    /// </summary>
    [Required]
    public string UserName { get; set; }
    public string Email { get; set; }
    public string GivenName { get; set; }
    public string MiddleName { get; set; }
    public string LastName { get; set; }
    public string PhoneNumber { get; set; }
    public string EmployeeID { get; set; }
    public DateTime? EmploymentDate { get; set; }
    public string IdentityNumber { get; set; }
    /// <summary>
    /// New users start active unless the caller clears it.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public bool LockoutEnabled { get; set; }
    public Guid? UserPhoto { get; set; }
    public Guid? SignatureImage { get; set; }
    public List<string> Attachments { get; set; } = new();
    /// <summary>
    /// Stored separately through the additional info service, keyed by the record id.
    /// </summary>
    public List<AdditionalInfoDtoForValueObject> AdditionalInfo { get; set; } = new();
}

public class CreatePritavikUserDto : CreateUpdatePritavikUserDto
{
    /// <summary>
    /// Only on create; passed to the account creation together with the user name.
    /// </summary>
    public string Password { get; set; }
}

public class UpdatePritavikUserDto : CreateUpdatePritavikUserDto
{
    /// <summary>
    /// The account id; the edit itself finds the account through the record, not through this
    /// field.
    /// </summary>
    public Guid UserId { get; set; }
}

public class ResetPasswordDto
{
    /// <summary>
    /// The account id, not the lab user record id.
    /// </summary>
    public Guid Id { get; set; }
    [Required]
    public string NewPassword { get; set; }
}
