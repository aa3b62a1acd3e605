/*
 * Lists, creates, loads and updates patients. Create and update share Copy, which maps the DTO
 * onto the entity, clears empty image ids and flattens the address; the patient is saved first,
 * then its additional info is saved under the entity type Patient and the patient's id. Loading
 * for edit rebuilds the nested address from the flattened fields.
 */
using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.Shared;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Patient;

[Authorize("Adminpanel.Patient.GetList")]
public class PatientAppService : ApplicationService, IPatientAppService
{
    /// <summary>
    /// The entity type under which patients' additional info is stored.
    /// </summary>
    public const string EntityType = "Patient";
    private readonly adminpanelDbContext db;
    private readonly AdditionalInfoAppService additionalInfo;

    public PatientAppService(adminpanelDbContext db, AdditionalInfoAppService additionalInfo)
    {
        this.db = db;
        this.additionalInfo = additionalInfo;
        LocalizationResource = typeof(adminpanelResource);
    }

    public async Task<PagedResultDto<PatientDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        // Sorting is a dynamic LINQ string; blank sorting falls back to Name.
        var query = db.Patients.AsNoTracking().OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(Patient.Name) : input.Sorting)
            .Select(x => new PatientDto { Id = x.Id, Name = x.Name, SurName = x.SurName, PhoneNumber = x.PhoneNumber, Email = x.Email });
        // Counts the whole sorted query, then fetches only the page named by SkipCount and
        // MaxResultCount.
        return new PagedResultDto<PatientDto>(await query.CountAsync(), await query.PageBy(input).ToListAsync());
    }

    [Authorize("Adminpanel.Patient.Create")]
    public async Task<Result<Guid>> CreatePatientAsync(CreatePatientDto input)
    {
        // A blank or whitespace-only name fails before anything is added.
        if (string.IsNullOrWhiteSpace(input.Name))
        {
            return Result.Fail(L["Patient:NameRequired"]);
        }
        var patient = new Patient { Id = Guid.NewGuid() };
        db.Patients.Add(Copy(input, patient));
        await db.SaveChangesAsync();
        // Runs after SaveChangesAsync as a separate call, so if it fails the patient row already
        // exists.
        await additionalInfo.SaveAsync(EntityType, patient.Id, input.AdditionalInfo);
        return patient.Id;
    }

    [Authorize("Adminpanel.Patient.Update")]
    public async Task<Result<UpdatePatientDto>> GetUpdatePatientAsync(Guid id)
    {
        var patient = await db.Patients.FindAsync(id);
        if (patient == null)
        {
            return Result.Fail(L["Patient:NotFound"]);
        }
        var dto = ObjectMapper.Map<Patient, UpdatePatientDto>(patient);
        // Always builds an address object, even when both stored fields are empty.
        dto.Address = new CreateUpdateAddressDto { RegionId = patient.RegionId, AddressLine = patient.AddressLine };
        return dto;
    }

    /// <summary>A photo or signature of Guid.Empty is cleared.</summary>
    [Authorize("Adminpanel.Patient.Update")]
    public async Task<Result> UpdatePatientAsync(Guid id, UpdatePatientDto input)
    {
        var patient = await db.Patients.FindAsync(id);
        if (patient == null || string.IsNullOrWhiteSpace(input.Name))
        {
            // A missing patient is reported before a blank name.
            return Result.Fail(L[patient == null ? "Patient:NotFound" : "Patient:NameRequired"]);
        }
        Copy(input, patient);
        await db.SaveChangesAsync();
        await additionalInfo.SaveAsync(EntityType, patient.Id, input.AdditionalInfo);
        return Result.Ok();
    }

    private Patient Copy(CreateUpdatePatientDto input, Patient patient)
    {
        ObjectMapper.Map(input, patient);
        // Runs after the mapper, so these rules win over whatever it copied: Guid.Empty becomes
        // null, any other id is kept, and null stays null.
        patient.UserPhoto = input.UserPhoto == Guid.Empty ? null : input.UserPhoto;
        patient.SignatureImage = input.SignatureImage == Guid.Empty ? null : input.SignatureImage;
        (patient.RegionId, patient.AddressLine) = (input.Address?.RegionId, input.Address?.AddressLine);
        return patient;
    }
}
