using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.PatientLocation;

[Authorize("Adminpanel.PatientLocation")]
public class PatientLocationAppService(adminpanelDbContext db)
    : NamedEntityAppService<PatientLocation, PatientLocationDto, CreateUpdatePatientLocationDto>(db, "PatientLocation:NotFound"), IPatientLocationAppService
{
    public Task<Result<CreateUpdatePatientLocationDto>> GetPatientLocationForUpdateAsync(Guid id) => MapAsync<CreateUpdatePatientLocationDto>(id);
}
