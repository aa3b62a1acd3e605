/*
 * Serves identity types through the named-entity base. This class adds the not-found key, a select
 * list and a form-loading method.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.IdentityType;

[Authorize(adminpanelPermissions.IdentityType.Default)]
public class IdentityTypeAppService : NamedEntityAppService<IdentityType, IdentityTypeDto, CreateUpdateIdentityTypeDto>, IIdentityTypeAppService
{
    public IdentityTypeAppService(adminpanelDbContext db) : base(db, "IdentityType:NotFound")
    {
    }

    public Task<Result<List<SelectTwoDto<Guid>>>> GetIdentityTypesSelectTwoListAsync() => GetSelectListAsync();

    /// <summary>
    /// Maps the stored entity straight onto the input DTO for an edit form.
    /// </summary>
    public Task<Result<CreateUpdateIdentityTypeDto>> GetIdentityTypeForUpdateAsync(Guid id) => MapAsync<CreateUpdateIdentityTypeDto>(id);
}
