using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.Organization;

[Authorize("Adminpanel.Organization")]
public class OrganizationAppService(adminpanelDbContext db)
    : NamedEntityAppService<Organization, OrganizationDto, CreateUpdateOrganizationDto>(db, "Organization:NotFound"), IOrganizationAppService
{
    public Task<Result<CreateUpdateOrganizationDto>> GetOrganizationForUpdateAsync(Guid id) => MapAsync<CreateUpdateOrganizationDto>(id);
}
