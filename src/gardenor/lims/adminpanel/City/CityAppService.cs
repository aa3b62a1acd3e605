/*
 * Manages cities through the shared named-entity base. The list and the select options are always
 * narrowed to one state.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.City;

/// <summary>The cities of a state; a record keeps the state it was created under.</summary>
[Authorize]
public class CityAppService : NamedEntityAppService<City, CityDto, CreateUpdateCityDto>, ICityAppService
{
    public CityAppService(adminpanelDbContext db) : base(db, "City:NotFound")
    {
    }

    /// <summary>
    /// Passes the base list a filter on StateId, so only the requested state's cities are paged.
    /// </summary>
    [Authorize(adminpanelPermissions.City.Default)]
    public Task<PagedResultDto<CityDto>> GetListAsync(CityGetListDto input) => ListAsync(input, x => x.StateId == input.StateId);

    [Authorize(adminpanelPermissions.City.Default)]
    public override Task<Result<CityDto>> GetAsync(Guid id) => base.GetAsync(id);

    /// <summary>
    /// Refuses with State:NotFound before anything is written when the state id is unknown.
    /// </summary>
    [Authorize(adminpanelPermissions.City.Create)]
    public override async Task<Result<CityDto>> CreateAsync(CreateUpdateCityDto input)
        => await Db.States.AnyAsync(x => x.Id == input.StateId) ? await base.CreateAsync(input) : Result.Fail(L["State:NotFound"]);

    [Authorize(adminpanelPermissions.City.Update)]
    public override Task<Result<CityDto>> UpdateAsync(Guid id, CreateUpdateCityDto input) => base.UpdateAsync(id, input);

    /// <summary>
    /// Carries no permission of its own, so any signed-in user can load these options.
    /// </summary>
    public Task<Result<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid stateId) => GetSelectListAsync(x => x.StateId == stateId);
}
