/*
 * Declares the phlebotomist contract: account ids of phlebotomists, a paged list of them as lab
 * users, and marking a user as one.
 */
using gardenor.lims.adminpanel.PritavikUser;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Phlebotomist;

public interface IPhlebotomistAppService : IApplicationService
{
    Task<Result<List<Guid>>> GetPhlebotomistUserIdListAsync();
    Task<PagedResultDto<PritavikUserDto>> GetListAsync(PagedAndSortedResultRequestDto input);
    Task<Result> CreateAsync(Guid userId);
}
