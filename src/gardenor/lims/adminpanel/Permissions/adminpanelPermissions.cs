/*
 * Defines the admin panel's permission names as string constants built by concatenation, so every
 * name begins with GroupName and each action name extends its feature's Default. Example:
 * Branch.LinkToPricePlans is Adminpanel.Branch.LinkToPricePlans. The Authorize attributes in the
 * services write such names as literals, so renaming a constant does not change them.
 */
namespace gardenor.lims.adminpanel.Permissions;

/// <summary>
/// Permission names of the admin panel; each is also the name of its authorization policy.
/// </summary>
public static class adminpanelPermissions
{
    /// <summary>
    /// The prefix of every permission name; changing it renames all of them.
    /// </summary>
    public const string GroupName = "Adminpanel";

    public static class AdditionalInfoType
    {
        /// <summary>
        /// Being const, each name is fixed at compile time and can be used as an attribute
        /// argument.
        /// </summary>
        public const string Default = GroupName + ".AdditionalInfoType";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }

    public static class Announcement
    {
        public const string Default = GroupName + ".Announcement";
        /// <summary>
        /// The member names differ from the usual Create and Update, but the values still end in
        /// .Create and .Update.
        /// </summary>
        public const string CreateAnnouncement = Default + ".Create";
        public const string EditAnnouncement = Default + ".Update";
    }

    public static class Branch
    {
        public const string Default = GroupName + ".Branch";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
        public const string LinkToPricePlans = Default + ".LinkToPricePlans";
    }

    public static class HISLocation
    {
        /// <summary>
        /// HISLocation, TestingUnits, Currency and IdentityType define only a Default name, with no
        /// separate create or update name here.
        /// </summary>
        public const string Default = GroupName + ".HISLocation";
    }

    public static class TestingUnits
    {
        public const string Default = GroupName + ".TestingUnits";
    }

    public static class Country
    {
        public const string Default = GroupName + ".Country";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }

    public static class State
    {
        public const string Default = GroupName + ".State";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }

    public static class City
    {
        public const string Default = GroupName + ".City";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }

    public static class Region
    {
        public const string Default = GroupName + ".Region";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }

    public static class CoveragePlan
    {
        public const string Default = GroupName + ".CoveragePlan";
        /// <summary>
        /// ManageCoveragePlanServices and ViewLogs sit beside Default, with no Create or Update
        /// name.
        /// </summary>
        public const string ManageCoveragePlanServices = Default + ".ManageCoveragePlanServices";
        public const string ViewLogs = Default + ".ViewLogs";
    }

    public static class Service
    {
        public const string Default = GroupName + ".Service";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }

    public static class Currency
    {
        public const string Default = GroupName + ".Currency";
    }

    public static class IdentityType
    {
        public const string Default = GroupName + ".IdentityType";
    }

    public static class InsuranceProvider
    {
        public const string Default = GroupName + ".InsuranceProvider";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
    }
}
