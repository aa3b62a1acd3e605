/*
 * Serves provider categories through the shared named-entity base, which must supply the list,
 * create and update the interface asks for; this class adds only the select list and the edit-form
 * lookup.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.ProviderCategory;

[Authorize("Adminpanel.ProviderCategory")]
public class ProviderCategoryAppService : NamedEntityAppService<ProviderCategory, ProviderCategoryDto, CreateUpdateProviderCategoryDto>, IProviderCategoryAppService
{
    public ProviderCategoryAppService(adminpanelDbContext db) : base(db, "ProviderCategory:NotFound")
    {
    }

    public Task<Result<List<SelectTwoDto<Guid>>>> GetProviderCategoriesSelectTwoListAsync() => GetSelectListAsync();

    /// <summary>
    /// Maps the stored category into the create/update DTO, so the edit form starts from the saved
    /// name.
    /// </summary>
    public Task<Result<CreateUpdateProviderCategoryDto>> GetProviderCategoryForUpdateAsync(Guid id) => MapAsync<CreateUpdateProviderCategoryDto>(id);
}
