using gardenor.lims.adminpanel.Common;
using gardenor.lims.adminpanel.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.ReferringFacility;

[Authorize("Adminpanel.ReferringFacility")]
public class ReferringFacilityAppService(adminpanelDbContext db)
    : NamedEntityAppService<ReferringFacility, ReferringFacilityDto, CreateUpdateReferringFacilityDto>(db, "ReferringFacility:NotFound"), IReferringFacilityAppService
{
    [Authorize("Adminpanel.ReferringFacility.Create")]
    public override Task<Result<ReferringFacilityDto>> CreateAsync(CreateUpdateReferringFacilityDto input) => base.CreateAsync(input);

    [Authorize("Adminpanel.ReferringFacility.Update")]
    public override Task<Result<ReferringFacilityDto>> UpdateAsync(Guid id, CreateUpdateReferringFacilityDto input) => base.UpdateAsync(id, input);
}
