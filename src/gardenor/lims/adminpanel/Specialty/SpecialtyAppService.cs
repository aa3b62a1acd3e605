/*
 * Serves specialties through the shared named-entity base, adding the select list and overriding
 * create and update only to require their own permissions beyond the class-level one.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel.Specialty;

[Authorize("Adminpanel.Specialty")]
public class SpecialtyAppService : NamedEntityAppService<Specialty, SpecialtyDto, CreateUpdateSpecialtyDto>, ISpecialtyAppService
{
    public SpecialtyAppService(adminpanelDbContext db) : base(db, "Specialty:NotFound")
    {
    }

    [Authorize("Adminpanel.Specialty.Create")]
    public override Task<Result<SpecialtyDto>> CreateAsync(CreateUpdateSpecialtyDto input) => base.CreateAsync(input);

    [Authorize("Adminpanel.Specialty.Update")]
    public override Task<Result<SpecialtyDto>> UpdateAsync(Guid id, CreateUpdateSpecialtyDto input) => base.UpdateAsync(id, input);

    /// <summary>
    /// Has no extra policy, so the class-level permission alone covers it.
    /// </summary>
    public Task<Result<List<SelectTwoDto<Guid>>>> GetSpecialtiesSelectTwoListAsync() => GetSelectListAsync();
}
