using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Tag;

public interface ITagAppService : IApplicationService
{
    Task<Result<TagDto>> GetAsync(Guid id);
}

public class TagDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
