/*
 * Merges new schedules into the ones already on file and rewrites the file in date order. The
 * constructor loads the file through ScheduleReader. AddSchedule drops any entry that repeats an
 * existing day and text. Write sorts the list, then overwrites the whole file in the same
 * 'date;text' layout the reader parses. Added entries stay in memory until Write is called.
 */
using System;
using System.Collections.Generic;

namespace KM_Calendario.Model
{
    public class ScheduleWriter
    {
        /// <summary>
        /// 予定リスト
        /// </summary>
        private List<Schedule> scheduleList;

        public ScheduleWriter()
        {
            Initialize();
        }

        private void Initialize()
        {
            ScheduleReader reader = new ScheduleReader();
            reader.ReadAll();
            scheduleList = reader.ScheduleList;
        }

        public void AddSchedule(Schedule schedule)
        {
            foreach (Schedule iteratedSchedule in scheduleList)
            {
                if (iteratedSchedule.Date.Year == schedule.Date.Year)
                {
                    if (iteratedSchedule.Date.Month == schedule.Date.Month)
                    {
                        // Time of day is ignored, so the same text on the same day counts as a
                        // duplicate even at a different hour, and the new entry is dropped.
                        if (iteratedSchedule.Date.Date == schedule.Date.Date &&
                            iteratedSchedule.ScheduleText == schedule.ScheduleText)
                        {
                            return;
                        }
                    }
                }
            }
            scheduleList.Add(schedule);
        }

        /// <summary>
        /// Each item goes through the single-item check, so repeats within the passed list are
        /// dropped as well.
        /// </summary>
        public void AddSchedule(List<Schedule> scheduleList)
        {
            foreach (Schedule schedule in scheduleList)
            {
                AddSchedule(schedule);
            }
        }

        public void Write()
        {
            Sort();
            Adjust();

            String scheduleFileName = Settings1.Default.SCHEDULE_FILE;
            try
            {
                // The StreamWriter constructor truncates the existing file, so this list must hold
                // every entry that should remain.
                using(System.IO.StreamWriter sw = new System.IO.StreamWriter(scheduleFileName))
                {
                    foreach(Schedule schedule in scheduleList)
                    {
                        String date = schedule.Date.ToString("yyyy/MM/dd HH:mm:ss");
                        String text = schedule.ScheduleText;
                        sw.WriteLine(date + ";" + text);
                    }
                    sw.Close();
                }
            }
            catch (Exception exception)
            {
                Console.Out.WriteLine(exception.Message);
            }
        }

        private void Sort()
        {
            ScheduleComparer comparer = new ScheduleComparer();
            // List.Sort is not stable, so entries that share the same Date may change their
            // relative order.
            scheduleList.Sort(comparer);
        }

        private void Adjust()
        {
        }
    }
}
