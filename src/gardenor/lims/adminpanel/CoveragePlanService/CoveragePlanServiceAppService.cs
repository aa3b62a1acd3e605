using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.CoveragePlanService;

/// <summary>
/// Every method of this service needs the ManageCoveragePlanServices permission.
/// </summary>
[Authorize(adminpanelPermissions.CoveragePlan.ManageCoveragePlanServices)]
public class CoveragePlanServiceAppService : ApplicationService, ICoveragePlanServiceAppService
{
    private readonly adminpanelDbContext db;

    public CoveragePlanServiceAppService(adminpanelDbContext db)
    {
        this.db = db;
        LocalizationResource = typeof(adminpanelResource);
    }

    /// <summary>
    /// Uses an untracked inner join. A row whose ServiceId matches no service is left out of the
    /// list, and GetAsync reports it as not found.
    /// </summary>
    private IQueryable<CoveragePlanServiceDto> Rows
        => from row in db.CoveragePlanServices.AsNoTracking()
           join service in db.Services.AsNoTracking() on row.ServiceId equals service.Id
           select new CoveragePlanServiceDto
           {
               Id = row.Id, ServiceId = row.ServiceId, ServiceName = service.Name, MainPriceListId = row.MainPriceListId,
               ServicePrice = row.ServicePrice, InsuranceCoveragePrice = row.InsuranceCoveragePrice, PatientPrice = row.PatientPrice,
               PatientPercentage = row.PatientPercentage, InsuranceCoveragePercentage = row.InsuranceCoveragePercentage,
               Refundable = row.Refundable, RefundablePercentage = row.RefundablePercentage, Taxable = row.Taxable,
               PreAuthorization = row.PreAuthorization, Discountable = row.Discountable
           };

    public async Task<PagedResultDto<CoveragePlanServiceDto>> GetListAsync(CoveragePlanServiceGetListDto input)
    {
        // This query is not executed on its own; it is folded into the Contains filter below as a
        // subquery.
        var ids = db.CoveragePlanServices.Where(x => x.CoveragePlanId == input.CoveragePlanId).Select(x => x.Id);
        // Loads every row of the plan into memory, then pages and sorts that list there, passing
        // ServiceName to PagedAndSorted as the sort field.
        return (await Rows.Where(x => ids.Contains(x.Id)).ToListAsync()).AsQueryable().PagedAndSorted(input, nameof(CoveragePlanServiceDto.ServiceName));
    }

    public async Task<Result<CoveragePlanServiceDto>> GetAsync(Guid id)
    {
        var row = await Rows.FirstOrDefaultAsync(x => x.Id == id);
        // On a hit, the DTO converts implicitly into a successful Result. On a miss, the failure
        // carries the localized not-found text.
        return row == null ? Result.Fail(L["CoveragePlanService:NotFound"]) : row;
    }

    public async Task<Result<CoveragePlanServiceDto>> CreateAsync(Guid coveragePlanId, CreateUpdateCoveragePlanServiceDto input)
    {
        // Rejects a second row for the same service in the same plan before anything is added.
        if (await db.CoveragePlanServices.AnyAsync(x => x.CoveragePlanId == coveragePlanId && x.ServiceId == input.ServiceId))
        {
            return Result.Fail(L["CoveragePlanService:AlreadyInPlan"]);
        }
        // The plan id comes from the parameter and never from the input. The new row's id is
        // generated here.
        var row = new CoveragePlanService { Id = Guid.NewGuid(), CoveragePlanId = coveragePlanId };
        // Copies the input fields onto the new row through its CreateUpdateCoveragePlanServiceDto
        // type.
        ObjectMapper.Map(input, (CreateUpdateCoveragePlanServiceDto)row);
        db.CoveragePlanServices.Add(row);
        await db.SaveChangesAsync();
        // Reads the row back so that ServiceName and MainPriceListId are filled in.
        return await GetAsync(row.Id);
    }

    /// <summary>A service price that comes from a main price list stays as that list gives it.</summary>
    public async Task<Result<CoveragePlanServiceDto>> UpdateAsync(Guid id, CreateUpdateCoveragePlanServiceDto input)
    {
        var row = await db.CoveragePlanServices.FindAsync(id);
        if (row == null)
        {
            return Result.Fail(L["CoveragePlanService:NotFound"]);
        }
        // The stored price is captured before the mapping below overwrites it.
        var servicePrice = row.ServicePrice;
        // Pins ServiceId to the stored value, so an update can never move the row to a different
        // service.
        input.ServiceId = row.ServiceId;
        ObjectMapper.Map(input, (CreateUpdateCoveragePlanServiceDto)row);
        // A row linked to a main price list keeps its old ServicePrice, while every other field
        // takes the input. For example, with a stored price of 100, an input of 120 and a price
        // list set, the price stays 100; without a price list it becomes 120.
        if (row.MainPriceListId.HasValue)
        {
            row.ServicePrice = servicePrice;
        }
        await db.SaveChangesAsync();
        return await GetAsync(id);
    }

    /// <summary>
    /// Returns services with no row in this plan, ordered by name. The list is empty once every
    /// service is in the plan.
    /// </summary>
    public async Task<Result<List<SelectTwoDto<Guid>>>> GetServicesNotInPlanAsync(Guid coveragePlanId)
        => await db.Services.Where(s => !db.CoveragePlanServices.Any(x => x.CoveragePlanId == coveragePlanId && x.ServiceId == s.Id))
            .OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();
}
