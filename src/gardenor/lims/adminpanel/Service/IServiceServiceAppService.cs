using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Service;

public interface IServiceServiceAppService : IApplicationService
{
    Task<Result<ServiceDto>> GetAsync(Guid id);
    Task<Result<bool>> CheckIfServiceCanBeProfileAsync(Guid id);
}

public class ServiceDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public List<ServiceQuestionDto> ServiceQuestions { get; set; }
}

public class ServiceQuestionDto
{
    public Guid QuestionId { get; set; }
}
