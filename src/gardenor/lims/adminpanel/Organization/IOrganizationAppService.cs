/*
 * Declares the organization service contract: paged listing, create, update and the editable form,
 * with DTOs carrying a name and an organization type.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.Organization;

public interface IOrganizationAppService : IApplicationService
{
    Task<PagedResultDto<OrganizationDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result<OrganizationDto>> CreateAsync(CreateUpdateOrganizationDto input);
    Task<Result<OrganizationDto>> UpdateAsync(Guid id, CreateUpdateOrganizationDto input);
    Task<Result<CreateUpdateOrganizationDto>> GetOrganizationForUpdateAsync(Guid id);
}

public class OrganizationDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public OrganizationTypeEnum Type { get; set; }
}

public class CreateUpdateOrganizationDto
{
    /// <summary>
    /// Name is required and limited to 128 characters; Type carries no validation attribute.
    /// </summary>
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    public OrganizationTypeEnum Type { get; set; }
}
