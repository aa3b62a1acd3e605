using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.City;

[Authorize]
public class CityAppService : ApplicationService, ICityAppService
{
    private readonly adminpanelDbContext db;

    public CityAppService(adminpanelDbContext db)
    {
        this.db = db;
        LocalizationResource = typeof(adminpanelResource);
    }

    [Authorize(adminpanelPermissions.City.Default)]
    public async Task<PagedResultDto<CityDto>> GetListAsync(CityGetListDto input)
    {
        var query = db.Cities.AsNoTracking().Where(x => x.StateId == input.StateId)
            .OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(City.Name) : input.Sorting);
        return new PagedResultDto<CityDto>(
            await query.CountAsync(),
            ObjectMapper.Map<List<City>, List<CityDto>>(await query.PageBy(input).ToListAsync()));
    }

    [Authorize(adminpanelPermissions.City.Default)]
    public async Task<Result<CityDto>> GetAsync(Guid id)
    {
        var city = await db.Cities.FindAsync(id);
        return city == null ? Result.Fail(L["City:NotFound"]) : ObjectMapper.Map<City, CityDto>(city);
    }

    [Authorize(adminpanelPermissions.City.Create)]
    public async Task<Result<CityDto>> CreateAsync(CreateUpdateCityDto input)
    {
        if (!await db.States.AnyAsync(x => x.Id == input.StateId))
        {
            return Result.Fail(L["State:NotFound"]);
        }
        var city = new City { Id = Guid.NewGuid(), StateId = input.StateId, Name = input.Name.Trim() };
        db.Cities.Add(city);
        await db.SaveChangesAsync();
        return ObjectMapper.Map<City, CityDto>(city);
    }

    [Authorize(adminpanelPermissions.City.Update)]
    public async Task<Result<CityDto>> UpdateAsync(Guid id, CreateUpdateCityDto input)
    {
        var city = await db.Cities.FindAsync(id);
        if (city == null)
        {
            return Result.Fail(L["City:NotFound"]);
        }
        city.Name = input.Name.Trim();
        await db.SaveChangesAsync();
        return ObjectMapper.Map<City, CityDto>(city);
    }

    public async Task<Result<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid stateId)
        => await db.Cities.Where(x => x.StateId == stateId).OrderBy(x => x.Name)
            .Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();
}
