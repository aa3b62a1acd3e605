/*
 * Manages additional-value types. Get, create and update come from the shared named-entity base,
 * and this class adds permission checks. It also provides lists of the types that apply to one
 * entity type, either in full or as select options.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.AdditionalInfoType;

[Authorize(adminpanelPermissions.AdditionalInfoType.Default)]
public class AdditionalInfoTypeAppService : NamedEntityAppService<AdditionalInfoType, AdditionalInfoTypeDto, CreateUpdateAdditionalInfoTypeDto>, IAdditionalInfoTypeAppService
{
    public AdditionalInfoTypeAppService(adminpanelDbContext db) : base(db, "AdditionalInfoType:NotFound")
    {
    }

    /// <summary>
    /// Overridden only to demand the Create permission on top of the class-level one; the behaviour
    /// is the base class's.
    /// </summary>
    [Authorize(adminpanelPermissions.AdditionalInfoType.Create)]
    public override Task<Result<AdditionalInfoTypeDto>> CreateAsync(CreateUpdateAdditionalInfoTypeDto input) => base.CreateAsync(input);

    [Authorize(adminpanelPermissions.AdditionalInfoType.Update)]
    public override Task<Result<AdditionalInfoTypeDto>> UpdateAsync(Guid id, CreateUpdateAdditionalInfoTypeDto input) => base.UpdateAsync(id, input);

    public async Task<Result<List<AdditionalInfoTypeDto>>> GetAdditionalInfoTypesListAsync(string entityType)
        => ObjectMapper.Map<List<AdditionalInfoType>, List<AdditionalInfoTypeDto>>(await TypesOfAsync(entityType));

    public async Task<Result<List<SelectTwoDto<Guid>>>> GetAdditionalInfoTypesSelectTwoListAsync(string entityType)
        => (await TypesOfAsync(entityType)).Select(x => new SelectTwoDto<Guid> { Id = x.Id, Text = x.Name }).ToList();

    /// <summary>
    /// Loads every type sorted by name, then filters the loaded list with AppliesTo. Because the
    /// filter keeps the order, both public lists stay in name order.
    /// </summary>
    private async Task<List<AdditionalInfoType>> TypesOfAsync(string entityType)
        => (await Db.AdditionalInfoTypes.AsNoTracking().OrderBy(x => x.Name).ToListAsync()).Where(x => x.AppliesTo(entityType)).ToList();
}
