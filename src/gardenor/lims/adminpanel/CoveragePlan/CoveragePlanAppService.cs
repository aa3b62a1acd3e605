/*
 * Manages insurance coverage plans: listing a provider's plans, creating and editing them with a
 * change-log entry, and finding them by name. It also bulk-updates the services each plan covers
 * from an uploaded spreadsheet. Each sheet row is matched to an existing plan service by provider
 * name, plan name and service code, and that plan service is overwritten. All changes are saved
 * once at the end.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.CoveragePlan;

[Authorize(adminpanelPermissions.CoveragePlan.Default)]
public class CoveragePlanAppService : NamedEntityAppService<CoveragePlan, CoveragePlanDto, CreateUpdateCoveragePlanDto>, ICoveragePlanAppService
{
    public CoveragePlanAppService(adminpanelDbContext db) : base(db, "CoveragePlan:NotFound")
    {
    }

    public async Task<PagedResultDto<CoveragePlanDto>> GetListAsync(CoveragePlanGetListDto input)
    {
        // Loads the provider's plans and maps them, then sorts and pages the mapped list in
        // memory, with Name as the fallback sort.
        var plans = (await Db.CoveragePlans.AsNoTracking().Where(x => x.InsuranceProviderId == input.InsuranceProviderId).ToListAsync())
            .Select(ObjectMapper.Map<CoveragePlan, CoveragePlanDto>);
        return plans.AsQueryable().PagedAndSorted(input, nameof(CoveragePlanDto.Name));
    }

    /// <summary>
    /// The base result, together with a message built from the saved plan's name, goes to
    /// LoggedAsync, whose result is returned.
    /// </summary>
    public override async Task<Result<CoveragePlanDto>> CreateAsync(CreateUpdateCoveragePlanDto input)
        => await LoggedAsync(await base.CreateAsync(input), x => L["CoveragePlan:Log:Created", x.Name]);

    public override async Task<Result<CoveragePlanDto>> UpdateAsync(Guid id, CreateUpdateCoveragePlanDto input)
        => await LoggedAsync(await base.UpdateAsync(id, input), x => L["CoveragePlan:Log:Edited", x.Name]);

    [Authorize(adminpanelPermissions.CoveragePlan.ViewLogs)]
    public Task<List<ChangeLogDto>> GetLogsAsync(Guid id) => GetChangeLogsAsync(id);

    public async Task<Result<CoveragePlanDto>> GetCoveragePlanByNameAsync(string name)
    {
        // Exact name match. If several plans share the name, which one comes back is not fixed,
        // since the query has no ordering.
        var plan = await Db.CoveragePlans.FirstOrDefaultAsync(x => x.Name == name);
        return plan == null ? Result.Fail(L["CoveragePlan:NotFound"]) : ObjectMapper.Map<CoveragePlan, CoveragePlanDto>(plan);
    }

    public async Task<Result<List<SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdAsync(Guid insuranceProviderId)
        => await Db.CoveragePlans.Where(x => x.InsuranceProviderId == insuranceProviderId).OrderBy(x => x.Name)
            .Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();

    public Task<Result<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id) => MapAsync<UpdateCoveragePlanDto>(id);

    /// <summary>Sets the prices, shares and flags of the services (by code) in the plans (by provider and plan name) the sheet's rows name.</summary>
    [Authorize(adminpanelPermissions.CoveragePlan.ManageCoveragePlanServices)]
    public async Task UploadAsync(IRemoteStreamContent file)
    {
        // The upload is copied into memory and rewound to position 0 so the sheet reader starts at
        // the beginning. Without the rewind, it would start reading from the end of the stream.
        var sheet = new MemoryStream();
        await file.GetStream().CopyToAsync(sheet);
        sheet.Position = 0;
        foreach (var line in sheet.Query<CoveragePlanServiceSheetRow>())
        {
            // One query runs per sheet line. A line that names no existing plan service is skipped
            // without error.
            var row = await (from planService in Db.CoveragePlanServices
                             join plan in Db.CoveragePlans on planService.CoveragePlanId equals plan.Id
                             join provider in Db.InsuranceProviders on plan.InsuranceProviderId equals provider.Id
                             join service in Db.Services on planService.ServiceId equals service.Id
                             where provider.Name == line.InsuranceProvider && plan.Name == line.CoveragePlan && service.Code == line.ServiceCode
                             select planService).FirstOrDefaultAsync();
            if (row != null)
            {
                // Copying the row's own ServiceId onto the line first means any ServiceId the
                // mapping copies is the row's own.
                line.ServiceId = row.ServiceId;
                ObjectMapper.Map<CoveragePlanService.CreateUpdateCoveragePlanServiceDto, CoveragePlanService.CreateUpdateCoveragePlanServiceDto>(line, row);
            }
        }
        // Nothing is written until every line is processed; all matched rows are saved together.
        await Db.SaveChangesAsync();
    }
}
