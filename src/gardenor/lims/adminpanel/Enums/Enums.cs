/*
 * Byte-backed enums for stored choices. Every member has an explicit value, so the stored numbers
 * stay fixed if the members are reordered.
 */
namespace gardenor.lims.adminpanel.Enums;

public enum ObligatorinessEnum : byte
{
    Hidden = 0,
    Required = 1,
    Optional = 2,
    NotRequired = 3
}

/// <summary>
/// Used by Doctor.FinancialDisclosureType; None is 0 and is the default.
/// </summary>
public enum FinancialDisclosureTypeEnum : byte
{
    None = 0,
    LabFee = 1,
    DocfindFeeSplit = 2,
    Share = 3
}

public enum BloodGroupEnum : byte
{
    APositive = 0,
    ANegative = 1,
    BPositive = 2,
    BNegative = 3,
    ABPositive = 4,
    ABNegative = 5,
    OPositive = 6,
    ONegative = 7
}

public enum OrganizationTypeEnum : byte
{
    Internal = 0,
    External = 1
}

public enum DateFormatEnum : byte
{
    DayMonthYear = 0,
    MonthDayYear = 1,
    YearMonthDay = 2
}

/// <summary>
/// The field that a patient search matches against.
/// </summary>
public enum PatientSearchCriteria : byte
{
    Name = 0,
    PhoneNumber = 1,
    IdentityNumber = 2,
    FileNumber = 3
}
