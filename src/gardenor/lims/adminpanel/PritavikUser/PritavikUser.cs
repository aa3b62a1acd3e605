/*
 * Holds a lab user's personal and employment fields; the user name, email, phone and lockout
 * setting live on the account instead.
 */
namespace gardenor.lims.adminpanel.PritavikUser;

/// <summary>A lab user's own record, beside the account (UserId) it belongs to.</summary>
public class PritavikUser
{
    public Guid Id { get; set; }
    public Guid UserId { get; set; }
    public string GivenName { get; set; }
    public string MiddleName { get; set; }
    public string LastName { get; set; }
    public string EmployeeID { get; set; }
    public DateTime? EmploymentDate { get; set; }
    public string IdentityNumber { get; set; }
    public Guid? UserPhoto { get; set; }
    public Guid? SignatureImage { get; set; }
    public List<string> Attachments { get; set; } = new();
    public bool IsActive { get; set; }
    /// <summary>
    /// Set by the phlebotomist service; the list DTO reports it.
    /// </summary>
    public bool IsPhlebotomist { get; set; }
}
