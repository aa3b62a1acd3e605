using gardenor.lims.adminpanel.Enums;

namespace gardenor.lims.adminpanel.Common;

public static class DateFormatOptions
{
    /// <summary>The .NET date format string that a DateFormatEnum value stands for.</summary>
    public static string GetDateFormat(DateFormatEnum format) => format switch
    {
        DateFormatEnum.MonthDayYear => "MM/dd/yyyy",
        DateFormatEnum.YearMonthDay => "yyyy/MM/dd",
        _ => "dd/MM/yyyy"
    };
}
