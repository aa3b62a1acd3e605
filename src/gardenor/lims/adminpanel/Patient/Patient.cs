/*
 * A stored patient record, with the address held as a region id and a free-text line.
 */
using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.Patient;

public class Patient
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string SurName { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public BloodGroupEnum? BloodGroup { get; set; }
    public Guid? IdentityTypeId { get; set; }
    public string IdentityNumber { get; set; }
    public Guid? NationalityId { get; set; }
    public Guid? TitleId { get; set; }
    /// <summary>
    /// Image ids; null means no image is set.
    /// </summary>
    public Guid? UserPhoto { get; set; }
    public Guid? SignatureImage { get; set; }
    /// <summary>
    /// Filled from the nested address of the DTOs.
    /// </summary>
    public Guid? RegionId { get; set; }
    public string AddressLine { get; set; }
}
