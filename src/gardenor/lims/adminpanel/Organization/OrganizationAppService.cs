/*
 * Runs organization create, update and listing through the shared named-entity service with its
 * own not-found key, and maps a stored organization to its editable form through MapAsync.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.Organization;

[Authorize("Adminpanel.Organization")]
public class OrganizationAppService : NamedEntityAppService<Organization, OrganizationDto, CreateUpdateOrganizationDto>, IOrganizationAppService
{
    public OrganizationAppService(adminpanelDbContext db) : base(db, "Organization:NotFound")
    {
    }

    public Task<Result<CreateUpdateOrganizationDto>> GetOrganizationForUpdateAsync(Guid id) => MapAsync<CreateUpdateOrganizationDto>(id);
}
