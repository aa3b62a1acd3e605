using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Specialty;

public interface ISpecialtyAppService : IApplicationService
{
    Task<Result<SpecialtyDto>> GetAsync(Guid id);
    Task<Result<List<SelectTwoDto<Guid>>>> GetSpecialtiesSelectTwoListAsync();
}

public class SpecialtyDto : EntityDto<Guid>
{
    public string Name { get; set; }
}
