/*
 * Holds a doctor's stored record. UserId points at an identity account, matched by the account
 * id's string form. Region and address are kept flat, and specialties and PritavikUserIds are
 * stored as plain id lists, which DoctorAppService replaces as a whole on each save.
 */
using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.Doctor;

/// <summary>A doctor's record beside its account (UserId): professional and financial details, address, links.</summary>
public class Doctor
{
    public Guid Id { get; set; }
    public Guid UserId { get; set; }
    public string Name { get; set; }
    public string SurName { get; set; }
    public string MedicalLicenseNumber { get; set; }
    public string AddressLine { get; set; }
    public Guid? RegionId { get; set; }
    public bool IsActive { get; set; }
    public bool IsExternal { get; set; }
    /// <summary>
    /// Both financial values are optional; FinancialDisclosureType is a byte-backed enum with None
    /// as 0.
    /// </summary>
    public decimal? PatientDiscount { get; set; }
    public decimal? FinancialDisclosureValue { get; set; }
    public FinancialDisclosureTypeEnum FinancialDisclosureType { get; set; }
    /// <summary>
    /// Null means no photo; DoctorAppService stores Guid.Empty as null here and in SignatureImage.
    /// </summary>
    public Guid? UserPhoto { get; set; }
    public Guid? SignatureImage { get; set; }
    public List<Guid> SpecialtyIds { get; set; } = new();
    public List<Guid> PritavikUserIds { get; set; } = new();
}
