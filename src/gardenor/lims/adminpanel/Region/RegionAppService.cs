/*
 * Reads and writes regions in the module's database, checking a per-action permission on each.
 * Reads go through the Regions query, which joins city and state so results carry the country,
 * state and city ids; create and update save and then reread through GetAsync, so they return the
 * same joined DTO.
 */
using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Region;

[Authorize]
public class RegionAppService : ApplicationService, IRegionAppService
{
    private readonly adminpanelDbContext db;

    public RegionAppService(adminpanelDbContext db)
    {
        this.db = db;
        LocalizationResource = typeof(adminpanelResource);
    }

    /// <summary>Regions joined to their city and state, so each carries the ids of all three parents.</summary>
    private IQueryable<RegionDto> Regions
        => from region in db.Regions
           join city in db.Cities on region.CityId equals city.Id
           join state in db.States on city.StateId equals state.Id
           select new RegionDto { Id = region.Id, Name = region.Name, CityId = city.Id, StateId = state.Id, CountryId = state.CountryId };

    [Authorize(adminpanelPermissions.Region.Default)]
    public async Task<PagedResultDto<RegionDto>> GetListAsync(RegionGetListDto input)
    {
        // Sorting is a Dynamic LINQ string; without one the list is ordered by Name.
        var query = Regions.Where(x => x.CityId == input.CityId)
            .OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(RegionDto.Name) : input.Sorting);
        // The count runs before paging, so TotalCount is every region of the city, not just this
        // page.
        return new PagedResultDto<RegionDto>(await query.CountAsync(), await query.PageBy(input).ToListAsync());
    }

    [Authorize(adminpanelPermissions.Region.Default)]
    public async Task<Result<RegionDto>> GetAsync(Guid id)
    {
        var region = await Regions.FirstOrDefaultAsync(x => x.Id == id);
        // The inner joins drop a region whose city or state row is missing, so such a region reads
        // as not found.
        return region == null ? Result.Fail(L["Region:NotFound"]) : region;
    }

    [Authorize(adminpanelPermissions.Region.Create)]
    public async Task<Result<RegionDto>> CreateAsync(CreateUpdateRegionDto input)
    {
        // Checking the city first gives a not-found message instead of saving a region under an
        // unknown city.
        if (!await db.Cities.AnyAsync(x => x.Id == input.CityId))
        {
            return Result.Fail(L["City:NotFound"]);
        }
        var region = new Region { Id = Guid.NewGuid(), CityId = input.CityId, Name = input.Name.Trim() };
        db.Regions.Add(region);
        await db.SaveChangesAsync();
        return await GetAsync(region.Id);
    }

    [Authorize(adminpanelPermissions.Region.Update)]
    public async Task<Result<RegionDto>> UpdateAsync(Guid id, CreateUpdateRegionDto input)
    {
        var region = await db.Regions.FindAsync(id);
        if (region == null)
        {
            return Result.Fail(L["Region:NotFound"]);
        }
        // Only the name changes; the CityId in the input is ignored.
        region.Name = input.Name.Trim();
        await db.SaveChangesAsync();
        return await GetAsync(id);
    }

    /// <summary>
    /// Has no permission of its own, so any signed-in user may call it.
    /// </summary>
    public async Task<Result<List<SelectTwoDto<Guid>>>> GetRegionsSelectTwoListByCityIdAsync(Guid cityId)
        => await db.Regions.Where(x => x.CityId == cityId).OrderBy(x => x.Name)
            .Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();
}
