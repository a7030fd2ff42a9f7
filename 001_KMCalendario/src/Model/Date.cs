/*
 * Holds one calendar day with its schedules, its week-of-month number and a holiday flag, all
 * exposed as plain read-write properties.
 */
using System;
using System.Collections.Generic;
using KM_Calendario.Schedule.Model;

namespace KM_Calendario.Model {
    public class Date {
        private DateTime day;
        private List<KM_Calendario.Schedule.Model.Schedule> scheduleList;
        private int weekOfMonth;
        private bool isHoliday;

        public DateTime Day {
            set {
                this.day = value;
            }

            get {
                return this.day;
            }
        }

        public List<KM_Calendario.Schedule.Model.Schedule> ScheduleList {
            set {
                this.scheduleList = value;
            }

            get {
                return this.scheduleList;
            }
        }

        public int WeekOfMonth {
            set {
                this.weekOfMonth = value;
            }

            get {
                return this.weekOfMonth;
            }
        }

        public bool IsHoliday {
            get {
                return this.isHoliday;
            }

            set {
                this.isHoliday = value;
            }
        }

        /// <summary>
        /// WeekOfMonth and IsHoliday are not set here, so they start as 0 and false; the list
        /// reference is stored as given, so it is the caller's list.
        /// </summary>
        public Date(DateTime day, List<KM_Calendario.Schedule.Model.Schedule> schedule) {
            this.day = day;
            this.scheduleList = schedule;
        }

        /// <summary>
        /// This form leaves Day at DateTime.MinValue and ScheduleList null until set.
        /// </summary>
        public Date() { }

        /// <summary>
        /// Read from Day on every call, so it follows any later change to Day.
        /// </summary>
        public DayOfWeek GetDayOfWeek() {
            return this.day.DayOfWeek;
        }
    }
}
