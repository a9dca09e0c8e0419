/*
 * Checks DateUtil's week, month and timestamp arithmetic and Language's placeholder filling
 * against fixed dates and strings.
 */
using System;
using Xunit;

public class CalendarTests
{
    [Fact]
    public void CalendarHelpersGiveRightAnswers()
    {
        Assert.Equal(1, DateUtil.GetWeekIndex(new DateTime(2024, 1, 1)));
        Assert.Equal(2, DateUtil.GetWeekIndex(new DateTime(2024, 1, 8)));
        // Dec 31 2024 is a Tuesday in the Monday-started week that also holds Jan 1 2025, and it
        // is expected as week 1.
        Assert.Equal(1, DateUtil.GetWeekIndex(new DateTime(2024, 12, 31)));
        Assert.Equal(29, DateUtil.HowMonthDay(2024, 2));
        Assert.Equal(31, DateUtil.HowMonthDay(2023, 12));
        Assert.Equal(DayOfWeek.Wednesday, DateUtil.GetDayOfWeekByHashCode(3));
        Assert.Equal(53, DateUtil.GetYearWeekCount(2024));
        Assert.Equal(53, DateUtil.GetYearWeekCount(2026));
        DateTime weekStart, weekEnd;
        // Week 0 of 2023 is expected to run from Monday Dec 26 2022 to Sunday Jan 1 2023, the week
        // that holds New Year's Day.
        DateUtil.GetWeek(2023, 0, out weekStart, out weekEnd);
        Assert.Equal(new DateTime(2022, 12, 26), weekStart);
        Assert.Equal(new DateTime(2023, 1, 1), weekEnd);
        DateTime time = new DateTime(2026, 12, 18, 10, 0, 0);
        Assert.Equal(time, DateUtil.GetTime(DateUtil.ConvertDateTimeInt(time).ToString()));
    }

    [Fact]
    public void ReplacedTextFillsPlaceholdersByIndex()
    {
        Assert.Equal("Got 3 of 5", Language.GetReplacedText("Got _$0_ of _$1_", 3, 5));
        Assert.Equal(string.Empty, Language.GetReplacedText(null, 1));
        // A null argument is expected to throw rather than become empty text.
        Assert.Throws<NullReferenceException>(() => Language.GetReplacedText("_$0_", new object[] { null }));
    }
}
