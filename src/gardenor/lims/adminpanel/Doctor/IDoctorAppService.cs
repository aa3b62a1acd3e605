/*
 * Declares the doctor service operations and DTOs. One input DTO carries both the account fields
 * and the doctor record fields. Create adds a password, update adds the Id, and whether the doctor
 * is external is passed outside the DTO.
 */
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Enums;
using gardenor.lims.adminpanel.Shared;

namespace gardenor.lims.adminpanel.Doctor;

public interface IDoctorAppService : IApplicationService
{
    /// <summary>
    /// Returns the new doctor's id, or the account-creation errors.
    /// </summary>
    Task<Result<Guid>> CreateDoctorAsync(CreateDoctorDto input, bool isExternal);
    Task<Result<UpdateDoctorDto>> GetUpdateDoctorAsync(Guid id);
    Task<Result<List<Guid>>> GetDoctorPritavikUsersIdsListAsync(Guid doctorId);
    Task<Result<List<Guid>>> GetDoctorSpecialtiesIdsListAsync(Guid doctorId);
    /// <summary>
    /// Returns a plain Result with no data; read the doctor back with GetUpdateDoctorAsync.
    /// </summary>
    Task<Result> UpdateDoctorAsync(Guid id, UpdateDoctorDto input, bool isExternal);
    Task<PagedResultDto<DoctorDto>> GetListAsync(PagedAndSortedResultRequestDto input);
}

/// <summary>
/// A list row: the account's user name plus the doctor's name and license number.
/// </summary>
public class DoctorDto : EntityDto<Guid>
{
    public string UserName { get; set; }
    public string Name { get; set; }
    public string SurName { get; set; }
    public string MedicalLicenseNumber { get; set; }
}

public class CreateUpdateDoctorDto
{
    /// <summary>
    /// UserName, Email, PhoneNumber and LockoutEnabled go to the identity account; the remaining
    /// fields go to the Doctor row.
    /// </summary>
    public string UserName { get; set; }
    public string Email { get; set; }
    public string Name { get; set; }
    public string SurName { get; set; }
    public string PhoneNumber { get; set; }
    public string MedicalLicenseNumber { get; set; }
    /// <summary>
    /// Used only when Address is null or has no AddressLine of its own.
    /// </summary>
    public string AddressLine { get; set; }
    /// <summary>
    /// A new DTO starts active unless the caller clears this flag.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public bool LockoutEnabled { get; set; }
    public decimal? PatientDiscount { get; set; }
    public decimal? FinancialDisclosureValue { get; set; }
    public FinancialDisclosureTypeEnum FinancialDisclosureType { get; set; }
    /// <summary>
    /// Sending Guid.Empty clears the stored photo, and the same holds for SignatureImage.
    /// </summary>
    public Guid? UserPhoto { get; set; }
    public Guid? SignatureImage { get; set; }
    public List<AdditionalInfoDtoForValueObject> AdditionalInfo { get; set; } = new();
    /// <summary>
    /// Both id lists replace the stored ones in full; a null list clears them.
    /// </summary>
    public List<CreateUpdateDoctorPritavikUserDto> PritavikUsers { get; set; } = new();
    public List<CreateUpdateDoctorSpecialtyDto> Specialties { get; set; } = new();
    public CreateUpdateAddressDto Address { get; set; }
}

public class CreateDoctorDto : CreateUpdateDoctorDto
{
    /// <summary>
    /// Sent only on create, to the account creation.
    /// </summary>
    public string Password { get; set; }
}

public class UpdateDoctorDto : CreateUpdateDoctorDto
{
    public Guid Id { get; set; }
}

public class CreateUpdateDoctorPritavikUserDto
{
    public Guid PritavikUserId { get; set; }
}

public class CreateUpdateDoctorSpecialtyDto
{
    public Guid SpecialtyId { get; set; }
}
