/*
 * Declares the state service contract and its DTOs: a paged list limited to one country, fetch by
 * id, create, update, and a SelectTwoDto option list for one country. Writes take
 * CreateUpdateStateDto. Every call except the list wraps its answer in Result.
 */
using System.ComponentModel.DataAnnotations;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.State;

public interface IStateAppService : IApplicationService
{
    Task<PagedResultDto<StateDto>> GetListAsync(StateGetListDto input);
    Task<Result<StateDto>> GetAsync(Guid id);
    Task<Result<StateDto>> CreateAsync(CreateUpdateStateDto input);
    Task<Result<StateDto>> UpdateAsync(Guid id, CreateUpdateStateDto input);
    Task<Result<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId);
}

/// <summary>
/// CountryId is a plain Guid, so a request that omits it sends Guid.Empty, and the list then
/// matches only states stored with an empty CountryId.
/// </summary>
public class StateGetListDto : PagedAndSortedResultRequestDto
{
    public Guid CountryId { get; set; }
}

public class StateDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid CountryId { get; set; }
}

public class CreateUpdateStateDto
{
    /// <summary>
    /// The mapping profile drops this value once the state already has a country, so it only takes
    /// effect when a state is created.
    /// </summary>
    public Guid CountryId { get; set; }

    [Required]
    [StringLength(128)]
    public string Name { get; set; }
}
