/*
 * Declares the referring facility operations and DTOs: a paged list plus a lookup, create and
 * update that answer with a Result; the name is required and at most 128 characters.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.ReferringFacility;

public interface IReferringFacilityAppService : IApplicationService
{
    Task<PagedResultDto<ReferringFacilityDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<ReferringFacilityDto>> GetAsync(Guid id);
    Task<Result<ReferringFacilityDto>> CreateAsync(CreateUpdateReferringFacilityDto input);
    Task<Result<ReferringFacilityDto>> UpdateAsync(Guid id, CreateUpdateReferringFacilityDto input);
}

public class ReferringFacilityDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateReferringFacilityDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
