/*
 * Manages countries. Every read and write comes from the shared named-entity base, and the
 * overrides here only attach permissions.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Country;

[Authorize]
public class CountryAppService : NamedEntityAppService<Country, CountryDto, CreateUpdateCountryDto>, ICountryAppService
{
    public CountryAppService(adminpanelDbContext db) : base(db, "Country:NotFound")
    {
    }

    /// <summary>
    /// These overrides exist only to carry their permission attributes; each one calls straight
    /// into the base.
    /// </summary>
    [Authorize(adminpanelPermissions.Country.Default)]
    public override Task<Volo.Abp.Application.Dtos.PagedResultDto<CountryDto>> GetListAsync(Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto input) => base.GetListAsync(input);

    [Authorize(adminpanelPermissions.Country.Default)]
    public override Task<Result<CountryDto>> GetAsync(Guid id) => base.GetAsync(id);

    [Authorize(adminpanelPermissions.Country.Create)]
    public override Task<Result<CountryDto>> CreateAsync(CreateUpdateCountryDto input) => base.CreateAsync(input);

    [Authorize(adminpanelPermissions.Country.Update)]
    public override Task<Result<CountryDto>> UpdateAsync(Guid id, CreateUpdateCountryDto input) => base.UpdateAsync(id, input);

    /// <summary>
    /// Has no permission of its own, so any signed-in user can load all countries as select
    /// options.
    /// </summary>
    public Task<Result<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList() => GetSelectListAsync();
}
