using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.CoveragePlan;

[Authorize(adminpanelPermissions.CoveragePlan.Default)]
public class CoveragePlanAppService(adminpanelDbContext db)
    : NamedEntityAppService<CoveragePlan, CoveragePlanDto, CreateUpdateCoveragePlanDto>(db, "CoveragePlan:NotFound"), ICoveragePlanAppService
{
    public async Task<Result<CoveragePlanDto>> GetCoveragePlanByNameAsync(string name)
    {
        var plan = await Db.CoveragePlans.FirstOrDefaultAsync(x => x.Name == name);
        return plan == null ? Result.Fail(L["CoveragePlan:NotFound"]) : ObjectMapper.Map<CoveragePlan, CoveragePlanDto>(plan);
    }

    public async Task<Result<List<SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdAsync(Guid insuranceProviderId)
        => await Db.CoveragePlans.Where(x => x.InsuranceProviderId == insuranceProviderId).OrderBy(x => x.Name)
            .Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();

    public Task<Result<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id) => MapAsync<UpdateCoveragePlanDto>(id);

    /// <summary>Sets the prices, shares and flags of the services (by code) in the plans (by name) the sheet's rows name.</summary>
    [Authorize(adminpanelPermissions.CoveragePlan.ManageCoveragePlanServices)]
    public async Task UploadAsync(IRemoteStreamContent file)
    {
        var sheet = new MemoryStream();
        await file.GetStream().CopyToAsync(sheet);
        sheet.Position = 0;
        foreach (var line in sheet.Query<CoveragePlanServiceSheetRow>())
        {
            var row = await (from planService in Db.CoveragePlanServices
                             join plan in Db.CoveragePlans on planService.CoveragePlanId equals plan.Id
                             join service in Db.Services on planService.ServiceId equals service.Id
                             where plan.Name == line.CoveragePlan && service.Code == line.ServiceCode
                             select planService).FirstOrDefaultAsync();
            if (row != null)
            {
                line.ServiceId = row.ServiceId;
                ObjectMapper.Map<CoveragePlanService.CreateUpdateCoveragePlanServiceDto, CoveragePlanService.CreateUpdateCoveragePlanServiceDto>(line, row);
            }
        }
        await Db.SaveChangesAsync();
    }
}
