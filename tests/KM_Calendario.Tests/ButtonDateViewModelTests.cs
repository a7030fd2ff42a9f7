/*
 * Checks how ButtonDateViewModel turns a Date into a calendar cell: the two-digit day text, the
 * grid column from the weekday and the row from WeekOfMonth, the background colour for a holiday,
 * Sunday or Saturday, the border that marks today and the underline that marks a day with
 * schedules. Each test builds its Date through CreateCell, which sets IsHoliday from the Holidays
 * list before the view model is made, so the holiday colour depends on that list holding the date.
 */
using System;
using System.Collections.Generic;
using KM_Calendario.Model;
using KM_Calendario.ViewModel;
using Xunit;

namespace KM_Calendario.Tests
{
    public class ButtonDateViewModelTests
    {
        /// <summary>
        /// Assembles a day as DateCreater.Create does and makes its calendar cell.
        /// </summary>
        private static ButtonDateViewModel CreateCell(DateTime day, int weekOfMonth, int scheduleCount)
        {
            List<Schedule.Model.Schedule> scheduleList = new List<Schedule.Model.Schedule>();
            for (int i = 0; i < scheduleCount; i++)
            {
                scheduleList.Add(new Schedule.Model.Schedule());
            }
            Date date = new Date(day, scheduleList);
            // A non-null holiday name marks the day; because the list holds 2023-02-11, that
            // Saturday is expected to be Red rather than Cyan.
            date.IsHoliday = new Holidays().GetHolidayName(day) != null;
            date.WeekOfMonth = weekOfMonth;
            return new ButtonDateViewModel(date);
        }

        [Fact]
        public void CellShowsItsDayInTheColumnOfItsWeekdayAndTheRowOfItsWeek()
        {
            // 2023-01-07 is a Saturday in row 0 and 2023-01-08 the Sunday that opens row 1, so the
            // columns run from Sunday 0 to Saturday 6.
            ButtonDateViewModel saturday = CreateCell(new DateTime(2023, 1, 7), 0, 0);
            ButtonDateViewModel sunday = CreateCell(new DateTime(2023, 1, 8), 1, 0);

            Assert.Equal("07", saturday.Content);
            Assert.Equal(6, saturday.ColumnIndex);
            Assert.Equal(0, saturday.RowIndex);
            Assert.Equal(0, sunday.ColumnIndex);
            Assert.Equal(1, sunday.RowIndex);
            // A Sunday keeps the FOREGROUND_DATE setting as its text colour; its red comes from
            // BackColor.
            Assert.Equal(Settings1.Default.FOREGROUND_DATE, sunday.ForeColor);
        }

        [Theory]
        [InlineData(2023, 2, 11, "Red")]   // 建国記念の日, a Saturday: the holiday wins
        [InlineData(2023, 1, 8, "Red")]    // Sunday
        [InlineData(2023, 1, 14, "Cyan")]  // Saturday
        [InlineData(2023, 1, 10, null)]    // weekday
        public void BackgroundMarksHolidaysSundaysAndSaturdays(int year, int month, int day, string backColor)
        {
            Assert.Equal(backColor, CreateCell(new DateTime(year, month, day), 1, 0).BackColor);
        }

        [Fact]
        public void OnlyTodayHasTheRedBorder()
        {
            // DateTime.Today ties this test to the day it runs, and tomorrow is the contrasting
            // cell.
            Assert.Equal("Red", CreateCell(DateTime.Today, 0, 0).BorderBrush);
            Assert.Null(CreateCell(DateTime.Today.AddDays(1), 0, 0).BorderBrush);
        }

        [Fact]
        public void DayWithSchedulesIsUnderlined()
        {
            Assert.Equal("UnderLine", CreateCell(new DateTime(2023, 1, 10), 1, 1).UnderLine);
            Assert.Equal("", CreateCell(new DateTime(2023, 1, 10), 1, 0).UnderLine);
        }
    }
}
