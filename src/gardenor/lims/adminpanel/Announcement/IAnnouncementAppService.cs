/*
 * Contract of the announcement service and the shapes it uses to list, create and edit
 * announcements.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Announcement;

public interface IAnnouncementAppService : IApplicationService
{
    Task<PagedResultDto<AnnouncementDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task CreateAnnouncementWithImageAsync(CreateAnnouncementDto input);
    Task<UpdateAnnouncementDto> GetUpdateAnnouncementDtoAsync(Guid id);
    Task UpdateAnnouncementWithImageAsync(UpdateAnnouncementDto input);
}

public class AnnouncementDto : EntityDto<Guid>
{
    public string Title { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Resolved from the stored image id when listed; null when there is no image.
    /// </summary>
    public string ImageUrl { get; set; }
}

public class CreateAnnouncementDto
{
    [Required]
    [StringLength(256)]
    public string Title { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Optional; a missing or zero-length stream stores no image.
    /// </summary>
    public IRemoteStreamContent Image { get; set; }
}

/// <summary>
/// Reuses the create fields and their validation. The edit form loads it with Image left null.
/// </summary>
public class UpdateAnnouncementDto : CreateAnnouncementDto
{
    public Guid Id { get; set; }
}
