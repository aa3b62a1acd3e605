using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.Organization;

public interface IOrganizationAppService : IApplicationService
{
    Task<Result<CreateUpdateOrganizationDto>> GetOrganizationForUpdateAsync(Guid id);
}

public class CreateUpdateOrganizationDto
{
    public string Name { get; set; }
    public OrganizationTypeEnum Type { get; set; }
}
