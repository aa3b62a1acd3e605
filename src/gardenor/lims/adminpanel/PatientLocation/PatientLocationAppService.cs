/*
 * Handles patient locations with the shared named-entity service and its own not-found key; the
 * edit form of one location comes from the base MapAsync helper.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.PatientLocation;

[Authorize("Adminpanel.PatientLocation")]
public class PatientLocationAppService : NamedEntityAppService<PatientLocation, PatientLocationDto, CreateUpdatePatientLocationDto>, IPatientLocationAppService
{
    public PatientLocationAppService(adminpanelDbContext db) : base(db, "PatientLocation:NotFound")
    {
    }

    public Task<Result<CreateUpdatePatientLocationDto>> GetPatientLocationForUpdateAsync(Guid id) => MapAsync<CreateUpdatePatientLocationDto>(id);
}
