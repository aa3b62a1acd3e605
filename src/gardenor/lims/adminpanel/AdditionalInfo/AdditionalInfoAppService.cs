/*
 * Reads and replaces the typed extra values attached to a record. Reads join each stored value to
 * its type and page the result in memory. Saves swap a record's whole set of values in a single
 * database save.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.AdditionalInfo;

[Authorize]
public class AdditionalInfoAppService : ApplicationService, IAdditionalInfoAppService
{
    private readonly adminpanelDbContext db;

    public AdditionalInfoAppService(adminpanelDbContext db)
    {
        this.db = db;
    }

    public async Task<Result<PagedResultDto<AdditionalInfoDto>>> GetListAsync(AdditionalInfoGetListDto input)
    {
        // The join is an inner join, so a value whose type row is missing drops out. A null
        // EntityTypeId lists the values of every record; otherwise only rows whose EntityId equals
        // it are kept.
        var rows = await (from info in db.AdditionalInfos.AsNoTracking()
                          join type in db.AdditionalInfoTypes.AsNoTracking() on info.AdditionalInfoTypeId equals type.Id
                          where input.EntityTypeId == null || info.EntityId == input.EntityTypeId
                          orderby type.Name
                          select new { info, type }).ToListAsync();
        var items = rows.Select(x => new AdditionalInfoDto
        {
            Id = x.info.Id,
            AdditionalInfoTypeId = x.type.Id,
            AdditionalInfoTypeName = x.type.Name,
            ValidationRegex = x.type.ValidationRegex,
            Obligatoriness = x.type.For(x.info.EntityType),
            AdditionalInfoValue = x.info.AdditionalInfoValue
        }).ToList();
        // The total is counted before paging. For example, with 12 rows, SkipCount 10 and
        // MaxResultCount 10 return a page of 2 and a total of 12.
        return new PagedResultDto<AdditionalInfoDto>(items.Count, items.Skip(input.SkipCount).Take(input.MaxResultCount).ToList());
    }

    /// <summary>Stores a record's values as its form posted them, in place of its earlier ones.</summary>
    public async Task SaveAsync(string entityType, Guid entityId, List<AdditionalInfoDtoForValueObject> values)
    {
        // Removal and insertion are only staged here and reach the database together in the one
        // SaveChangesAsync. Every value with this entity id is dropped, whatever its entity type,
        // and a null list leaves the record with none.
        db.AdditionalInfos.RemoveRange(db.AdditionalInfos.Where(x => x.EntityId == entityId));
        db.AdditionalInfos.AddRange((values ?? []).Select(x => new AdditionalInfo
        {
            Id = Guid.NewGuid(),
            EntityType = entityType,
            EntityId = entityId,
            AdditionalInfoTypeId = x.AdditionalInfoTypeId,
            AdditionalInfoValue = x.AdditionalInfoValue
        }));
        await db.SaveChangesAsync();
    }
}
