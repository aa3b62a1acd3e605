/*
 * Exposes nationalities through the shared named-entity service, passing it the localized
 * not-found key; the select list and the update form come from the base helpers GetSelectListAsync
 * and MapAsync.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Nationality;

[Authorize("Adminpanel.Nationality")]
public class NationalityAppService : NamedEntityAppService<Nationality, NationalityDto, CreateUpdateNationalityDto>, INationalityAppService
{
    public NationalityAppService(adminpanelDbContext db) : base(db, "Nationality:NotFound")
    {
    }

    public Task<Result<List<SelectTwoDto<Guid>>>> GetNationalitiesSelectTwoListAsync() => GetSelectListAsync();

    public Task<Result<CreateUpdateNationalityDto>> GetNationalityForUpdateAsync(Guid id) => MapAsync<CreateUpdateNationalityDto>(id);
}
