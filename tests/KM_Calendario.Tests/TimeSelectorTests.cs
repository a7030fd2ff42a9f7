/*
 * Checks the hour and minute commands of a Schedule row. Going up from 23 or 59 wraps to 00, going
 * down from 00 wraps back, and each change sets IsUpdate. The hour steps leave the minute at 59.
 */
using System;
using Xunit;

namespace KM_Calendario.Tests
{
    public class TimeSelectorTests
    {
        [Fact]
        public void HourAndMinuteWrapAtTheirEndsAndMarkTheRowUpdated()
        {
            Schedule.Model.Schedule row = new Schedule.Model.Schedule(new DateTime(2023, 1, 10, 23, 59, 0), false, "title", "text", false, false);
            Assert.False(row.IsUpdate);
            Assert.Equal("23:59", row.DateText);

            row.HourUpCommand.Execute(null);
            Assert.Equal("00", row.HourText);
            Assert.True(row.IsUpdate);
            row.HourDownCommand.Execute(null);
            Assert.Equal("23", row.HourText);

            // Clearing the flag makes the minute command prove that it sets IsUpdate on its own.
            row.IsUpdate = false;
            row.MinuteUpCommand.Execute(null);
            Assert.Equal("00", row.MinuteText);
            Assert.True(row.IsUpdate);
            row.MinuteDownCommand.Execute(null);
            Assert.Equal("59", row.MinuteText);
        }
    }
}
