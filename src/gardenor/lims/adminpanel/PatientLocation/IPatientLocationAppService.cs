using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.PatientLocation;

public interface IPatientLocationAppService : IApplicationService
{
    Task<Result<CreateUpdatePatientLocationDto>> GetPatientLocationForUpdateAsync(Guid id);
}

public class CreateUpdatePatientLocationDto
{
    public string Name { get; set; }
}
