/*
 * Holds one calendar entry, a date-time paired with its text. The reader, writer, comparer and
 * editor all pass entries around as this type.
 */
using System;

namespace KM_Calendario.Model
{
    public class Schedule
    {
        private DateTime date;

        private String scheduleText;

        public Schedule(DateTime date, String scheduleText)
        {
            this.date = date;
            this.scheduleText = scheduleText;
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public String ScheduleText
        {
            get { return scheduleText; }
            set { scheduleText = value; }
        }
    }
}
