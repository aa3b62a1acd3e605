/*
 * Holds the string names that identify the application's menu items. Each name is Prefix, a dot
 * and a segment; for example, Doctor becomes adminpanel.UserManagement.Doctor.
 */
namespace gardenor.lims.adminpanel.Web.Menus;

/// <summary>
/// Because the members are const, their values are compiled into every assembly that uses them, so
/// a change needs those callers rebuilt. The names are identifiers, not menu paths: Countries and
/// OffersAndAnnouncements sit under Configurations, and Phlebotomist sits under User Management,
/// yet none of them carries a parent segment.
/// </summary>
public class adminpanelMenus
{
    public const string Prefix = "adminpanel";
    public const string Home = Prefix + ".Home";
    public const string Admin = Prefix + ".Admin";
    public const string OffersAndAnnouncements = Prefix + ".OffersAndAnnouncements";
    public const string UserManagement = Prefix + ".UserManagement";
    public const string Finance = Prefix + ".Finance";
    public const string Configurations = Prefix + ".Configurations";
    public const string PritavikUser = Prefix + ".UserManagement.PritavikUser";
    public const string Doctor = Prefix + ".UserManagement.Doctor";
    public const string Patient = Prefix + ".UserManagement.Patient";
    public const string Countries = Prefix + ".Countries";
    public const string AdditionalInfoType = Prefix + ".AdditionalInfoType";
    public const string Phlebotomist = Prefix + ".Phlebotomist";
    public const string Tag = Prefix + ".Tag";
    public const string Title = Prefix + ".Title";
    public const string Branch = Prefix + ".Branch";
    public const string Organization = Prefix + ".Organization";
    public const string Service = Prefix + ".Service";
    public const string MainPriceList = Prefix + ".MainPriceList";
    public const string ProviderCategory = Prefix + ".ProviderCategory";
    public const string InsuranceProvider = Prefix + ".InsuranceProvider";
    public const string Currency = Prefix + ".Currency";
    public const string IdentityType = Prefix + ".IdentityType";
    public const string Nationality = Prefix + ".Nationality";
    public const string Specialty = Prefix + ".Specialty";
    public const string PatientLocation = Prefix + ".PatientLocation";
    public const string RefundReason = Prefix + ".RefundReason";
    public const string ReferringFacility = Prefix + ".ReferringFacility";
}
