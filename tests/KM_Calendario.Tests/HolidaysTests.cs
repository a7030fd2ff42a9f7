/*
 * Checks that Holidays.GetHolidayName looks a date up in its list: 2023-01-09 gives 成人の日, and the
 * next day, which is not listed, gives null.
 */
using System;
using KM_Calendario.Model;
using Xunit;

namespace KM_Calendario.Tests
{
    public class HolidaysTests
    {
        [Fact]
        public void GetHolidayNameGivesTheNameOfAListedDateAndNullForAnother()
        {
            Holidays holidays = new Holidays();

            Assert.Equal("成人の日", holidays.GetHolidayName(new DateTime(2023, 1, 9)));
            Assert.Null(holidays.GetHolidayName(new DateTime(2023, 1, 10)));
        }
    }
}
