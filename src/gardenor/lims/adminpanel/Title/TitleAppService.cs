/*
 * Serves titles through the NamedEntityAppService base, which also supplies listing and fetching.
 * Every call needs the Adminpanel.Title policy, and create and update also need their own.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Title;

[Authorize("Adminpanel.Title")]
public class TitleAppService : NamedEntityAppService<Title, TitleDto, CreateUpdateTitleDto>, ITitleAppService
{
    public TitleAppService(adminpanelDbContext db) : base(db, "Title:NotFound")
    {
    }

    [Authorize("Adminpanel.Title.Create")]
    public override Task<Result<TitleDto>> CreateAsync(CreateUpdateTitleDto input) => base.CreateAsync(input);

    [Authorize("Adminpanel.Title.Update")]
    public override Task<Result<TitleDto>> UpdateAsync(Guid id, CreateUpdateTitleDto input) => base.UpdateAsync(id, input);

    /// <summary>
    /// Calls the base option list with no filter, unlike the state service, which passes a country
    /// filter.
    /// </summary>
    public Task<Result<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoList() => GetSelectListAsync();
}
