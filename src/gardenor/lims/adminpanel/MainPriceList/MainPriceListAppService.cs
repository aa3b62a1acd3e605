/*
 * Serves the price lists themselves: create, update, lookup by name, a select list, change logs,
 * and a bulk percentage change of every price in one list. Creation and update run the shared
 * named-entity logic, then hand its result to LoggedAsync with a localized message built from the
 * saved DTO's name. The percentage change writes the new prices and one change log entry in a
 * single save.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.MainPriceList;

[Authorize("Adminpanel.MainPriceList")]
public class MainPriceListAppService : NamedEntityAppService<MainPriceList, MainPriceListDto, CreateUpdateMainPriceListDto>, IMainPriceListAppService
{
    public MainPriceListAppService(adminpanelDbContext db) : base(db, "MainPriceList:NotFound")
    {
    }

    [Authorize("Adminpanel.MainPriceList.Create")]
    public override async Task<Result<MainPriceListDto>> CreateAsync(CreateUpdateMainPriceListDto input)
        => await LoggedAsync(await base.CreateAsync(input), x => L["MainPriceList:Log:Created", x.Name]);

    [Authorize("Adminpanel.MainPriceList.Update")]
    public override async Task<Result<MainPriceListDto>> UpdateAsync(Guid id, CreateUpdateMainPriceListDto input)
        => await LoggedAsync(await base.UpdateAsync(id, input), x => L["MainPriceList:Log:Edited", x.Name]);

    public async Task<Result<MainPriceListDto>> GetMainPriceListByNameAsync(string name)
    {
        var list = await Db.MainPriceLists.FirstOrDefaultAsync(x => x.Name == name);
        // Compares the name exactly and takes the first match; an unknown name gives the same
        // not-found message the base uses.
        return list == null ? Result.Fail(L["MainPriceList:NotFound"]) : ObjectMapper.Map<MainPriceList, MainPriceListDto>(list);
    }

    public Task<Result<List<SelectTwoDto<Guid>>>> GetMainPriceListsSelectTwoListAsync() => GetSelectListAsync();

    /// <summary>Raises (or, when negative, lowers) every service price of the list by the percentage.</summary>
    [Authorize("Adminpanel.MainPriceList.ApplyPriceChange")]
    public async Task<Result> ApplyPriceChangeAsync(Guid id, decimal percentage)
    {
        // Exactly -100 is allowed and sets every price to 0; anything lower is rejected before the
        // list is even looked up.
        if (percentage < -100)
        {
            return Result.Fail(L["MainPriceList:PriceChangeBelowMinus100"]);
        }
        if (await Db.MainPriceLists.FindAsync(id) == null)
        {
            return Result.Fail(L["MainPriceList:NotFound"]);
        }
        foreach (var row in await Db.MainPriceListServices.Where(x => x.MainPriceListId == id).ToListAsync())
        {
            // Example: 80.00 at 12.5 gives 80 × 112.5 / 100 = 90.00, and 33.33 at 10 gives 36.663,
            // stored as 36.66. Math.Round(decimal, 2) sends a midpoint to the even digit, so
            // 11.275 becomes 11.28 and 11.265 becomes 11.26.
            row.Price = Math.Round(row.Price * (100 + percentage) / 100, 2);
        }
        // The log entry is added even when the list holds no services.
        Db.ChangeLogs.Add(ChangeLog.Of(id, CurrentUser, L["MainPriceList:Log:PriceChange", percentage]));
        await Db.SaveChangesAsync();
        return Result.Ok();
    }

    [Authorize("Adminpanel.MainPriceList.ViewLogs")]
    public Task<List<ChangeLogDto>> GetLogsAsync(Guid id) => GetChangeLogsAsync(id);
}
