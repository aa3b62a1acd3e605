using gardenor.lims.adminpanel.Branch.TestingUnit;

namespace gardenor.lims.adminpanel.Branch;

/// <summary>A branch with its default insurance provider and coverage plan; the plans it is linked to hold its id in their BranchIds.</summary>
public class Branch : Common.INamedEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public bool LinkToAllPricePlans { get; set; }
    public Guid? InsuranceProviderId { get; set; }
    public Guid? CoveragePlanId { get; set; }
}

public class BranchHISLocation
{
    public long Id { get; set; }
    public Guid BranchId { get; set; }
    public string HISLocationName { get; set; }
    public int Priority { get; set; }
}

public class BranchTestingUnit
{
    public long Id { get; set; }
    public Guid BranchId { get; set; }
    public string Name { get; set; }
    public List<CreateUpdateBranchTestingUnitUserDto> Users { get; set; } = new();
}
