/*
 * Shapes for a branch's testing units and the users assigned to each, used both for reading and
 * for saving.
 */
using System.ComponentModel.DataAnnotations;


namespace gardenor.lims.adminpanel.Branch.TestingUnit;

public class BranchTestingUnitDto
{
    public long Id { get; set; }
    public string Name { get; set; }
    public List<BranchTestingUnitUserDto> Users { get; set; } = new();
}

public class BranchTestingUnitUserDto
{
    public Guid TestingUnitUserId { get; set; }
    public string TestingUnitUserName { get; set; }
}

public class CreateUpdateBranchTestingUnitDto
{
    [Required]
    [StringLength(128)]
    public string Name { get; set; }
    /// <summary>
    /// Starts empty; saving replaces the unit's users with exactly this list.
    /// </summary>
    public List<CreateUpdateBranchTestingUnitUserDto> Users { get; set; } = new();
}

public class CreateUpdateBranchTestingUnitUserDto
{
    public Guid UserId { get; set; }
    public string UserName { get; set; }
}
