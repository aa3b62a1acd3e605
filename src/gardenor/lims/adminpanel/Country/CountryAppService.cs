using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Country;

[Authorize]
public class CountryAppService : ApplicationService, ICountryAppService
{
    private readonly adminpanelDbContext db;

    public CountryAppService(adminpanelDbContext db)
    {
        this.db = db;
        LocalizationResource = typeof(adminpanelResource);
    }

    [Authorize(adminpanelPermissions.Country.Default)]
    public async Task<PagedResultDto<CountryDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var query = db.Countries.AsNoTracking().OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? nameof(Country.Name) : input.Sorting);
        return new PagedResultDto<CountryDto>(
            await query.CountAsync(),
            ObjectMapper.Map<List<Country>, List<CountryDto>>(await query.PageBy(input).ToListAsync()));
    }

    [Authorize(adminpanelPermissions.Country.Default)]
    public async Task<Result<CountryDto>> GetAsync(Guid id)
    {
        var country = await db.Countries.FindAsync(id);
        return country == null ? Result.Fail(L["Country:NotFound"]) : ObjectMapper.Map<Country, CountryDto>(country);
    }

    [Authorize(adminpanelPermissions.Country.Create)]
    public async Task<Result<CountryDto>> CreateAsync(CreateUpdateCountryDto input)
    {
        var country = new Country { Id = Guid.NewGuid(), Name = input.Name.Trim() };
        db.Countries.Add(country);
        await db.SaveChangesAsync();
        return ObjectMapper.Map<Country, CountryDto>(country);
    }

    [Authorize(adminpanelPermissions.Country.Update)]
    public async Task<Result<CountryDto>> UpdateAsync(Guid id, CreateUpdateCountryDto input)
    {
        var country = await db.Countries.FindAsync(id);
        if (country == null)
        {
            return Result.Fail(L["Country:NotFound"]);
        }
        country.Name = input.Name.Trim();
        await db.SaveChangesAsync();
        return ObjectMapper.Map<Country, CountryDto>(country);
    }

    public async Task<Result<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList()
        => await db.Countries.OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();
}
