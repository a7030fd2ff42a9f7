/*
 * Checks that a schedule file survives a write and a read. The constructor points the
 * SCHEDULE_FILE setting at a temporary file and Dispose restores the old path, so the real
 * schedule file is never touched. xUnit makes a new instance for each test.
 */
using System;
using System.IO;
using System.Linq;
using KM_Calendario.Model;
using Xunit;

namespace KM_Calendario.Tests
{
    public class ScheduleFileTests : IDisposable
    {
        private readonly string path = Path.GetTempFileName();
        private readonly string scheduleFile = Settings1.Default.SCHEDULE_FILE;

        public ScheduleFileTests()
        {
            Settings1.Default.SCHEDULE_FILE = path;
        }

        public void Dispose()
        {
            Settings1.Default.SCHEDULE_FILE = scheduleFile;
            File.Delete(path);
        }

        [Fact]
        public void RewritingKeepsEveryScheduleWithItsWholeText()
        {
            // Lines are a date, a semicolon and the text; the line that is not a schedule is
            // expected to drop out, and Write must keep the existing schedules.
            File.WriteAllLines(path, new[] { "2026/12/01 10:00:00;first", "not a schedule", "2026/12/02 10:00:00;second" });
            ScheduleWriter writer = new ScheduleWriter();
            // The text contains a semicolon, so reading back must split on the first ';' only.
            writer.AddSchedule(new Model.Schedule(new DateTime(2026, 12, 3, 9, 0, 0), "milk; eggs"));
            writer.Write();

            ScheduleReader reader = new ScheduleReader();
            reader.ReadAll();
            Assert.Equal(new[] { "first", "second", "milk; eggs" }, reader.ScheduleList.Select(schedule => schedule.ScheduleText));
        }
    }
}
