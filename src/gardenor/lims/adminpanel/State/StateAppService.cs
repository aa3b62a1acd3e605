using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.State;

[Authorize]
public class StateAppService : ApplicationService, IStateAppService
{
    private readonly adminpanelDbContext db;

    public StateAppService(adminpanelDbContext db)
    {
        this.db = db;
        LocalizationResource = typeof(adminpanelResource);
    }

    [Authorize(adminpanelPermissions.State.Default)]
    public async Task<PagedResultDto<StateDto>> GetListAsync(StateGetListDto input)
    {
        var query = db.States.AsNoTracking().Where(x => x.CountryId == input.CountryId)
            .OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(State.Name) : input.Sorting);
        return new PagedResultDto<StateDto>(
            await query.CountAsync(),
            ObjectMapper.Map<List<State>, List<StateDto>>(await query.PageBy(input).ToListAsync()));
    }

    [Authorize(adminpanelPermissions.State.Default)]
    public async Task<Result<StateDto>> GetAsync(Guid id)
    {
        var state = await db.States.FindAsync(id);
        return state == null ? Result.Fail(L["State:NotFound"]) : ObjectMapper.Map<State, StateDto>(state);
    }

    [Authorize(adminpanelPermissions.State.Create)]
    public async Task<Result<StateDto>> CreateAsync(CreateUpdateStateDto input)
    {
        if (!await db.Countries.AnyAsync(x => x.Id == input.CountryId))
        {
            return Result.Fail(L["Country:NotFound"]);
        }
        var state = new State { Id = Guid.NewGuid(), CountryId = input.CountryId, Name = input.Name.Trim() };
        db.States.Add(state);
        await db.SaveChangesAsync();
        return ObjectMapper.Map<State, StateDto>(state);
    }

    [Authorize(adminpanelPermissions.State.Update)]
    public async Task<Result<StateDto>> UpdateAsync(Guid id, CreateUpdateStateDto input)
    {
        var state = await db.States.FindAsync(id);
        if (state == null)
        {
            return Result.Fail(L["State:NotFound"]);
        }
        state.Name = input.Name.Trim();
        await db.SaveChangesAsync();
        return ObjectMapper.Map<State, StateDto>(state);
    }

    public async Task<Result<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId)
        => await db.States.Where(x => x.CountryId == countryId).OrderBy(x => x.Name)
            .Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();
}
