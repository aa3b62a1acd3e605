/*
 * Creates, lists, reads and updates doctors. Each doctor has an identity account, changed through
 * UserManager, and a Doctor row linked to it by UserId. Writes run in a fixed order: the account
 * first, then the row, then the additional info saved under EntityType. A failed account step
 * returns before the row is touched. Copy is shared by create and update and normalizes the photo,
 * signature, address and id lists.
 */
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Shared;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Doctor;

/// <summary>Doctors: an account, created and changed through the user manager, beside the doctor's record.</summary>
[Authorize("Adminpanel.Doctor")]
public class DoctorAppService : ApplicationService, IDoctorAppService
{
    /// <summary>
    /// The key under which a doctor's additional info is saved.
    /// </summary>
    public const string EntityType = "Doctor";
    private readonly adminpanelDbContext db;
    private readonly UserManager<IdentityUser> users;
    private readonly AdditionalInfoAppService additionalInfo;

    public DoctorAppService(adminpanelDbContext db, UserManager<IdentityUser> users, AdditionalInfoAppService additionalInfo)
    {
        this.db = db;
        this.users = users;
        this.additionalInfo = additionalInfo;
        LocalizationResource = typeof(adminpanelResource);
    }

    public async Task<PagedResultDto<DoctorDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        // Loads every account's id and user name into memory so that the doctor rows can be
        // labelled.
        var accounts = await users.Users.ToDictionaryAsync(x => x.Id, x => x.UserName);
        // Loads all doctors and then pages them in memory. A doctor whose account is missing gets
        // a null UserName through GetValueOrDefault.
        var doctors = (await db.Doctors.AsNoTracking().ToListAsync()).Select(x => new DoctorDto
        {
            Id = x.Id, UserName = accounts.GetValueOrDefault(x.UserId.ToString()), Name = x.Name, SurName = x.SurName, MedicalLicenseNumber = x.MedicalLicenseNumber
        });
        return doctors.AsQueryable().PagedAndSorted(input, nameof(DoctorDto.Name));
    }

    [Authorize("Adminpanel.Doctor.Create")]
    public async Task<Result<Guid>> CreateDoctorAsync(CreateDoctorDto input, bool isExternal)
    {
        // Email is trimmed first; a null email stays null.
        var account = await users.CreateAccountAsync(input.UserName, input.Email?.Trim(), input.PhoneNumber, input.LockoutEnabled, input.Password);
        if (account.IsFailed)
        {
            // Passes the account errors on without creating the doctor row.
            return account.ToResult();
        }
        // IsExternal comes from the parameter. UserId is the id of the account just created.
        var doctor = new Doctor { Id = Guid.NewGuid(), UserId = account.Value, IsExternal = isExternal };
        db.Doctors.Add(Copy(input, doctor));
        await db.SaveChangesAsync();
        await additionalInfo.SaveAsync(EntityType, doctor.Id, input.AdditionalInfo);
        return doctor.Id;
    }

    [Authorize("Adminpanel.Doctor.Update")]
    public async Task<Result<UpdateDoctorDto>> GetUpdateDoctorAsync(Guid id)
    {
        var doctor = await db.Doctors.FindAsync(id);
        // A missing doctor and a missing account both end as the same not-found failure.
        var account = doctor == null ? null : await users.FindByIdAsync(doctor.UserId.ToString());
        if (account == null)
        {
            return Result.Fail(L["Doctor:NotFound"]);
        }
        var dto = ObjectMapper.Map<Doctor, UpdateDoctorDto>(doctor);
        (dto.UserName, dto.Email, dto.PhoneNumber, dto.LockoutEnabled) = (account.UserName, account.Email, account.PhoneNumber, account.LockoutEnabled);
        // Rebuilds the nested Address from the flat RegionId and AddressLine stored on the row.
        dto.Address = new CreateUpdateAddressDto { RegionId = doctor.RegionId, AddressLine = doctor.AddressLine };
        return dto;
    }

    /// <summary>
    /// An unknown doctor gives an empty list and not a failure; the specialties method below
    /// behaves the same way.
    /// </summary>
    public async Task<Result<List<Guid>>> GetDoctorPritavikUsersIdsListAsync(Guid doctorId) => (await db.Doctors.FindAsync(doctorId))?.PritavikUserIds ?? [];

    public async Task<Result<List<Guid>>> GetDoctorSpecialtiesIdsListAsync(Guid doctorId) => (await db.Doctors.FindAsync(doctorId))?.SpecialtyIds ?? [];

    /// <summary>A photo or signature of Guid.Empty is cleared.</summary>
    [Authorize("Adminpanel.Doctor.Update")]
    public async Task<Result> UpdateDoctorAsync(Guid id, UpdateDoctorDto input, bool isExternal)
    {
        var doctor = await db.Doctors.FindAsync(id);
        var account = doctor == null ? null : await users.FindByIdAsync(doctor.UserId.ToString());
        if (account == null)
        {
            return Result.Fail(L["Doctor:NotFound"]);
        }
        // The account is updated first; if that fails, the doctor row and additional info are left
        // unchanged.
        var updated = await users.UpdateAccountAsync(account, input.UserName, input.Email?.Trim(), input.PhoneNumber, input.LockoutEnabled);
        if (updated.IsFailed)
        {
            return updated;
        }
        doctor.IsExternal = isExternal;
        Copy(input, doctor);
        await db.SaveChangesAsync();
        await additionalInfo.SaveAsync(EntityType, doctor.Id, input.AdditionalInfo);
        return Result.Ok();
    }

    private Doctor Copy(CreateUpdateDoctorDto input, Doctor doctor)
    {
        ObjectMapper.Map(input, doctor);
        // Guid.Empty and null both become null. Any other id is kept. The signature follows the
        // same rule.
        doctor.UserPhoto = input.UserPhoto == Guid.Empty ? null : input.UserPhoto;
        doctor.SignatureImage = input.SignatureImage == Guid.Empty ? null : input.SignatureImage;
        (doctor.RegionId, doctor.AddressLine) = (input.Address?.RegionId, input.Address?.AddressLine ?? input.AddressLine);
        // A null list becomes empty. The stored ids are replaced, not merged.
        doctor.SpecialtyIds = (input.Specialties ?? []).Select(x => x.SpecialtyId).ToList();
        doctor.PritavikUserIds = (input.PritavikUsers ?? []).Select(x => x.PritavikUserId).ToList();
        return doctor;
    }
}
