using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Announcement;

public interface IAnnouncementAppService : IApplicationService
{
    Task CreateAnnouncementWithImageAsync(CreateAnnouncementDto input);
    Task<UpdateAnnouncementDto> GetUpdateAnnouncementDtoAsync(Guid id);
    Task UpdateAnnouncementWithImageAsync(UpdateAnnouncementDto input);
}

public class CreateAnnouncementDto
{
    public string Title { get; set; }
    public string Description { get; set; }
    public IRemoteStreamContent Image { get; set; }
}

public class UpdateAnnouncementDto : CreateAnnouncementDto
{
    public Guid Id { get; set; }
}
