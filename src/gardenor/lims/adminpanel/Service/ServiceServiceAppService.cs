/*
 * Carries out the service catalog operations against the module's database. Create and update both
 * run Copy to move DTO fields onto the entity, and every answer is built by ToDto; create also
 * adds the service's rows in the chosen main price list and coverage plan. Listing filters in
 * memory through ServiceGetListDto.Matches.
 */
using System.Linq.Dynamic.Core;
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Service;

[Authorize(adminpanelPermissions.Service.Default)]
public class ServiceServiceAppService : ApplicationService, IServiceServiceAppService
{
    private readonly adminpanelDbContext db;

    public ServiceServiceAppService(adminpanelDbContext db)
    {
        this.db = db;
        LocalizationResource = typeof(adminpanelResource);
    }

    public async Task<PagedResultDto<ServiceDto>> GetListAsync(ServiceGetListDto input)
    {
        // Every service is loaded untracked and then filtered in memory, because Matches is an
        // ordinary C# method applied after ToListAsync.
        var services = (await db.Services.AsNoTracking().ToListAsync()).Where(x => input.Matches(x.Name, x.Code, x.HISCode, x.Flags)).Select(ToDto);
        // PagedAndSorted runs over the in-memory DTOs, with Name as its default sort argument.
        return services.AsQueryable().PagedAndSorted(input, nameof(ServiceDto.Name));
    }

    public async Task<Result<ServiceDto>> GetAsync(Guid id)
    {
        var service = await db.Services.FindAsync(id);
        return service == null ? Result.Fail(L["Service:NotFound"]) : ToDto(service);
    }

    /// <summary>Adds the new service, at its price, to the main price list and coverage plan the create modal carries.</summary>
    [Authorize(adminpanelPermissions.Service.Create)]
    public async Task<Result<ServiceDto>> CreateAsync(CreateServiceDto input)
    {
        var service = new Service { Id = Guid.NewGuid() };
        Copy(input, service);
        db.Services.Add(service);
        // The price list row copies the price and the same flags.
        db.MainPriceListServices.Add(new MainPriceListService.MainPriceListService { Id = Guid.NewGuid(), MainPriceListId = input.MainPriceListId, ServiceId = service.Id, Price = input.Price, Flags = input.Flags });
        // The coverage plan row starts with the patient paying the whole price: PatientPrice
        // equals ServicePrice and PatientPercentage is 100. Example: Price 50 gives ServicePrice
        // 50 and PatientPrice 50.
        db.CoveragePlanServices.Add(new CoveragePlanService.CoveragePlanService
        {
            Id = Guid.NewGuid(), CoveragePlanId = input.CoveragePlanId, MainPriceListId = input.MainPriceListId, ServiceId = service.Id,
            ServicePrice = input.Price, PatientPrice = input.Price, PatientPercentage = 100,
            Taxable = input.Flags.Taxable, Discountable = input.Flags.Discountable, PreAuthorization = input.Flags.PreAuthorization, Refundable = input.Flags.Refundable
        });
        // One save writes the service and both price rows together.
        await db.SaveChangesAsync();
        return ToDto(service);
    }

    [Authorize(adminpanelPermissions.Service.Update)]
    public async Task<Result<ServiceDto>> UpdateAsync(Guid id, CreateUpdateServiceDto input)
    {
        var service = await db.Services.FindAsync(id);
        if (service == null)
        {
            return Result.Fail(L["Service:NotFound"]);
        }
        // Update never touches the price list or coverage plan rows.
        Copy(input, service);
        await db.SaveChangesAsync();
        return ToDto(service);
    }

    /// <summary>A service may be a profile unless a profile already holds it as a child.</summary>
    public async Task<Result<bool>> CheckIfServiceCanBeProfileAsync(Guid id)
        => !await db.Services.AnyAsync(x => x.Flags.IsProfile && x.Id != id && x.ChildServiceIds.Contains(id));

    public async Task<Result<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync()
        => await db.Services.OrderBy(x => x.Name).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToListAsync();

    private static void Copy(CreateUpdateServiceDto input, Service service)
    {
        service.Name = input.Name;
        service.Code = input.Code;
        service.HISCode = input.HISCode;
        service.Flags = input.Flags;
        service.QuestionIds = input.ServiceQuestions?.Select(x => x.QuestionId).ToList();
        // Non-profiles always get an empty child list, and a profile with null ChildServiceIds
        // gets an empty one too. Example: IsProfile false with two child ids saves none.
        service.ChildServiceIds = input.Flags.IsProfile ? input.ChildServiceIds ?? [] : [];
    }

    private static ServiceDto ToDto(Service service) => new()
    {
        Id = service.Id,
        Name = service.Name,
        Code = service.Code,
        HISCode = service.HISCode,
        Flags = service.Flags,
        ServiceQuestions = service.QuestionIds?.Select(x => new ServiceQuestionDto { QuestionId = x }).ToList(),
        ChildServiceIds = service.ChildServiceIds
    };
}
