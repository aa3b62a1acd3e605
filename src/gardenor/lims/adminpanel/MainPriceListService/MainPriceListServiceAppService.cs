/*
 * Lists, creates, reprices, exports and imports the services of a price list. Rows joins each list
 * entry to its catalog service and is the single projection behind reading, listing and export, so
 * a created or repriced entry is read back through it. Filtering runs in memory after one list's
 * rows are loaded, and export reuses that filter without paging. Import reads a spreadsheet,
 * matches lists by name and services by code, and saves all price changes together with one change
 * log entry per list touched.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Service;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.MainPriceListService;

[Authorize("Adminpanel.MainPriceList")]
public class MainPriceListServiceAppService : ApplicationService, IMainPriceListServiceAppService
{
    private readonly adminpanelDbContext db;

    public MainPriceListServiceAppService(adminpanelDbContext db)
    {
        this.db = db;
        LocalizationResource = typeof(adminpanelResource);
    }

    /// <summary>
    /// An inner join, so entries whose service no longer exists are left out of every read.
    /// </summary>
    private IQueryable<MainPriceListServiceDto> Rows
        => from row in db.MainPriceListServices.AsNoTracking()
           join service in db.Services.AsNoTracking() on row.ServiceId equals service.Id
           select new MainPriceListServiceDto
           {
               Id = row.Id, MainPriceListId = row.MainPriceListId, ServiceId = service.Id, ServiceName = service.Name,
               Code = service.Code, HISCode = service.HISCode, Price = row.Price,
               // The row's own flags, with the service's type and profile.
               Flags = new ServiceFlags
               {
                   ServiceType = service.Flags.ServiceType, IsProfile = service.Flags.IsProfile, IsActive = row.Flags.IsActive, Taxable = row.Flags.Taxable,
                   Discountable = row.Flags.Discountable, PreAuthorization = row.Flags.PreAuthorization, Refundable = row.Flags.Refundable, IsPrintable = row.Flags.IsPrintable
               }
           };

    /// <summary>The list's rows that pass the filters, prices compared in memory (SQLite keeps decimals as text).</summary>
    private async Task<IQueryable<MainPriceListServiceDto>> FilteredAsync(MainPriceListServiceGetListDto input)
        => (await Rows.Where(x => x.MainPriceListId == input.MainPriceListId).ToListAsync())
            .Where(x => input.Matches(x.ServiceName, x.Code, x.HISCode, x.Flags)
                        && (input.PriceFrom == null || x.Price >= input.PriceFrom) && (input.PriceTo == null || x.Price <= input.PriceTo))
            .AsQueryable();

    /// <summary>
    /// Paging runs after the in-memory filter, so TotalCount counts only matching rows; ServiceName
    /// is passed as the default sort column.
    /// </summary>
    public async Task<PagedResultDto<MainPriceListServiceDto>> GetListAsync(MainPriceListServiceGetListDto input)
        => (await FilteredAsync(input)).PagedAndSorted(input, nameof(MainPriceListServiceDto.ServiceName));

    public async Task<Result<MainPriceListServiceDto>> GetAsync(Guid id)
    {
        // Reads through the joined projection, so the result carries the service's name and codes.
        var row = await Rows.FirstOrDefaultAsync(x => x.Id == id);
        return row == null ? Result.Fail(L["MainPriceListService:NotFound"]) : row;
    }

    [Authorize("Adminpanel.MainPriceListService.Create")]
    public async Task<Result<MainPriceListServiceDto>> CreateAsync(CreateMainPriceListServiceDto input)
    {
        // A service may appear only once per list; a repeat fails before anything is written.
        if (await db.MainPriceListServices.AnyAsync(x => x.MainPriceListId == input.MainPriceListId && x.ServiceId == input.ServiceId))
        {
            return Result.Fail(L["MainPriceListService:AlreadyInList"]);
        }
        var row = new MainPriceListService { Id = Guid.NewGuid(), MainPriceListId = input.MainPriceListId, ServiceId = input.ServiceId, Price = input.Price, Flags = input.Flags };
        db.MainPriceListServices.Add(row);
        await db.SaveChangesAsync();
        // Read back after saving to return the joined service fields the new entity lacks.
        return await GetAsync(row.Id);
    }

    [Authorize("Adminpanel.MainPriceListService.UpdateServicePrice")]
    public async Task<Result<MainPriceListServiceDto>> UpdateServicePriceAsync(Guid id, decimal price)
    {
        var row = await db.MainPriceListServices.FindAsync(id);
        if (row == null)
        {
            return Result.Fail(L["MainPriceListService:NotFound"]);
        }
        row.Price = price;
        await db.SaveChangesAsync();
        return await GetAsync(id);
    }

    /// <summary>The catalog services the list does not hold yet.</summary>
    public async Task<Result<List<SelectTwoDto<Guid>>>> GetServicesNotInListAsync(Guid mainPriceListId)
        => await db.Services.Where(s => !db.MainPriceListServices.Any(x => x.MainPriceListId == mainPriceListId && x.ServiceId == s.Id))
            .OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();

    [Authorize("Adminpanel.MainPriceListService.Export")]
    public async Task<IRemoteStreamContent> ExportAsync(MainPriceListServiceGetListDto input)
    {
        // Null when the list id is unknown; the list column is then empty and the file is named
        // services.xlsx.
        var listName = (await db.MainPriceLists.FindAsync(input.MainPriceListId))?.Name;
        // Same filters as the listing, but every match is exported, ordered by service name.
        var rows = (await FilteredAsync(input)).OrderBy(x => x.ServiceName)
            .Select(x => new MainPriceListServiceSheetRow { MainPriceList = listName, Code = x.Code, HISCode = x.HISCode, Service = x.ServiceName, Price = x.Price });
        var stream = new MemoryStream();
        await stream.SaveAsAsync(rows);
        // Rewinds after writing so the caller reads the workbook from its start.
        stream.Position = 0;
        return new RemoteStreamContent(stream, (listName ?? "services") + ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
    }

    /// <summary>Sets the prices of the services the sheet's rows name (by code) in the lists they name.</summary>
    [Authorize("Adminpanel.MainPriceListService.Import")]
    public async Task UploadAsync(IRemoteStreamContent file)
    {
        // Copies the upload into a memory stream this method owns and rewinds it to position 0
        // before the sheet is queried.
        var sheet = new MemoryStream();
        await file.GetStream().CopyToAsync(sheet);
        sheet.Position = 0;
        // Lists are keyed by name; two lists with the same name make ToDictionaryAsync throw
        // before any line is read.
        var lists = await db.MainPriceLists.ToDictionaryAsync(x => x.Name, x => x.Id);
        // Each list touched gets one change log entry, however many of its entries changed.
        var imported = new HashSet<Guid>();
        foreach (var line in sheet.Query<MainPriceListServiceSheetRow>())
        {
            // A blank list name becomes an empty string for the lookup; an unknown list, or a code
            // that matches no entry in that list, leaves the line ignored with no error. If
            // several entries match, the first one returned is repriced. Example: a line naming
            // list Main, code A1 and price 12.5 sets that entry's price to 12.5.
            var row = lists.TryGetValue(line.MainPriceList ?? "", out var listId)
                ? await db.MainPriceListServices.FirstOrDefaultAsync(x => x.MainPriceListId == listId && db.Services.Any(s => s.Id == x.ServiceId && s.Code == line.Code))
                : null;
            if (row != null)
            {
                row.Price = line.Price;
                imported.Add(listId);
            }
        }
        // Logs are added before the single save, so prices and logs are written together; a sheet
        // that matches nothing still saves, with no log entries.
        db.ChangeLogs.AddRange(imported.Select(id => ChangeLog.Of(id, CurrentUser, L["MainPriceList:Log:Imported", file.FileName])));
        await db.SaveChangesAsync();
    }
}
