/*
 * Declares the identity type service and its two DTOs: a read DTO with Id and Name, and an input
 * DTO with only Name.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.IdentityType;

public interface IIdentityTypeAppService : IApplicationService
{
    Task<PagedResultDto<IdentityTypeDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<IdentityTypeDto>> CreateAsync(CreateUpdateIdentityTypeDto input);
    Task<Result<IdentityTypeDto>> UpdateAsync(Guid id, CreateUpdateIdentityTypeDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetIdentityTypesSelectTwoListAsync();
    /// <summary>
    /// Returns only the editable fields; the caller already holds the id.
    /// </summary>
    Task<Result<CreateUpdateIdentityTypeDto>> GetIdentityTypeForUpdateAsync(Guid id);
}

public class IdentityTypeDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateIdentityTypeDto
{
    /// <summary>
    /// Required rejects a null or empty Name, and StringLength caps it at 128 characters.
    /// </summary>
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
