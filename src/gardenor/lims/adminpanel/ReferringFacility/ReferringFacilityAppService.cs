/*
 * Serves referring facilities through the shared named-entity base; the overrides only delegate,
 * so they exist to add a per-action permission on top of the class-level one.
 */
using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.ReferringFacility;

[Authorize("Adminpanel.ReferringFacility")]
public class ReferringFacilityAppService : NamedEntityAppService<ReferringFacility, ReferringFacilityDto, CreateUpdateReferringFacilityDto>, IReferringFacilityAppService
{
    public ReferringFacilityAppService(adminpanelDbContext db) : base(db, "ReferringFacility:NotFound")
    {
    }

    /// <summary>
    /// A caller needs both the class policy and this Create policy.
    /// </summary>
    [Authorize("Adminpanel.ReferringFacility.Create")]
    public override Task<Result<ReferringFacilityDto>> CreateAsync(CreateUpdateReferringFacilityDto input) => base.CreateAsync(input);

    [Authorize("Adminpanel.ReferringFacility.Update")]
    public override Task<Result<ReferringFacilityDto>> UpdateAsync(Guid id, CreateUpdateReferringFacilityDto input) => base.UpdateAsync(id, input);
}
