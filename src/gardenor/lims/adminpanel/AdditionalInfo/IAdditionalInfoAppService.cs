/*
 * Contract and transfer shapes for reading a record's additional values and for posting them back.
 */
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.AdditionalInfo;

public interface IAdditionalInfoAppService : IApplicationService
{
    Task<Result<PagedResultDto<AdditionalInfoDto>>> GetListAsync(AdditionalInfoGetListDto input);
}

public class AdditionalInfoGetListDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Compared with the stored values' EntityId; null means no filter.
    /// </summary>
    public Guid? EntityTypeId { get; set; }
}

public class AdditionalInfoDto : EntityDto<Guid>
{
    public Guid AdditionalInfoTypeId { get; set; }
    public string AdditionalInfoTypeName { get; set; }
    public string ValidationRegex { get; set; }
    /// <summary>
    /// The type's obligatoriness for the entity type the value was stored under.
    /// </summary>
    public ObligatorinessEnum Obligatoriness { get; set; }
    public string AdditionalInfoValue { get; set; }
}

/// <summary>
/// One posted value; the entity it belongs to is passed alongside it to SaveAsync.
/// </summary>
public class AdditionalInfoDtoForValueObject
{
    public Guid AdditionalInfoTypeId { get; set; }
    public string AdditionalInfoValue { get; set; }
}
