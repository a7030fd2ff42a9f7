/*
 * Orders schedules by Date, earliest first, and ScheduleWriter uses it to sort entries before
 * saving them.
 */
using System;
using System.Collections.Generic;

namespace KM_Calendario.Schedule.Model
{
    class ScheduleComparer : IComparer<Schedule>
    {
        public int Compare(Schedule scheduleA, Schedule schduleB)
        {
            return scheduleA.Date.CompareTo(schduleB.Date);
        }
    }
}
