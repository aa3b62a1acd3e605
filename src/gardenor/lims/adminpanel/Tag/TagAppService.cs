/*
 * Serves tags entirely through the NamedEntityAppService base. Every call needs the Adminpanel.Tag
 * policy, and since class and method attributes both apply, create and update also need their own
 * policy.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.Tag;

[Authorize("Adminpanel.Tag")]
public class TagAppService : NamedEntityAppService<Tag, TagDto, CreateUpdateTagDto>, ITagAppService
{
    public TagAppService(adminpanelDbContext db) : base(db, "Tag:NotFound")
    {
    }

    [Authorize("Adminpanel.Tag.Create")]
    public override Task<Result<TagDto>> CreateAsync(CreateUpdateTagDto input) => base.CreateAsync(input);

    [Authorize("Adminpanel.Tag.Update")]
    public override Task<Result<TagDto>> UpdateAsync(Guid id, CreateUpdateTagDto input) => base.UpdateAsync(id, input);
}
