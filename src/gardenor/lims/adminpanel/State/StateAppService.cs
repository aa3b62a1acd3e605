/*
 * Serves states through the NamedEntityAppService base. It narrows the list and the option list to
 * one country and refuses to create a state under a country that does not exist. Listing,
 * fetching, creating and updating each require their State permission. The option list only needs
 * the signed-in user that the class-level attribute asks for.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.State;

/// <summary>The states of a country; a record keeps the country it was created under.</summary>
[Authorize]
public class StateAppService : NamedEntityAppService<State, StateDto, CreateUpdateStateDto>, IStateAppService
{
    public StateAppService(adminpanelDbContext db) : base(db, "State:NotFound")
    {
    }

    [Authorize(adminpanelPermissions.State.Default)]
    public Task<PagedResultDto<StateDto>> GetListAsync(StateGetListDto input) => ListAsync(input, x => x.CountryId == input.CountryId);

    [Authorize(adminpanelPermissions.State.Default)]
    public override Task<Result<StateDto>> GetAsync(Guid id) => base.GetAsync(id);

    /// <summary>
    /// A CountryId with no Country row, Guid.Empty included, stops here with Result.Fail and the
    /// Country:NotFound key, before the base creates anything.
    /// </summary>
    [Authorize(adminpanelPermissions.State.Create)]
    public override async Task<Result<StateDto>> CreateAsync(CreateUpdateStateDto input)
        => await Db.Countries.AnyAsync(x => x.Id == input.CountryId) ? await base.CreateAsync(input) : Result.Fail(L["Country:NotFound"]);

    /// <summary>
    /// Update does no country check, because the mapping profile keeps the stored CountryId:
    /// whatever the input holds, a state stays in its country.
    /// </summary>
    [Authorize(adminpanelPermissions.State.Update)]
    public override Task<Result<StateDto>> UpdateAsync(Guid id, CreateUpdateStateDto input) => base.UpdateAsync(id, input);

    public Task<Result<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId) => GetSelectListAsync(x => x.CountryId == countryId);
}
