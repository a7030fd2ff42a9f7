/*
 * Turns one month's Date list from DateCreater into ButtonDateView controls, in day order, each
 * bound to its own ButtonDateViewModel. The constructor and the write-only YearMonth setter set
 * the month that Create uses. DateViewList is null until Create has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using KM_Calendario.View;
using KM_Calendario.ViewModel;

namespace KM_Calendario.Model
{
    public class DateViewCreater
    {
        private DateTime yearMonth;
        private List<UserControl> dateViewList;
        public DateTime YearMonth
        {
            set
            {
                yearMonth = value;
            }
        }
        public List<UserControl> DateViewList
        {
            get
            {
                return dateViewList;
            }
        }

        public DateViewCreater(DateTime yearMonth)
        {
            this.yearMonth = yearMonth;
        }

        public void Create()
        {
            // Create starts a new list on every call, so calling it again replaces the controls
            // instead of adding to them. It also rereads the schedule file through DateCreater
            // each time.
            dateViewList = new List<UserControl>();

            // DateからButtonDate
            DateCreater dateCreater = new DateCreater(yearMonth);
            dateCreater.Create();
            List<Date> dateList = dateCreater.DateList;
            foreach (Date date in dateList)
            {
                ButtonDateView buttonDateView = new ButtonDateView();
                ButtonDateViewModel buttonDateViewModel = new ButtonDateViewModel(date);
                buttonDateView.DataContext = buttonDateViewModel;
                dateViewList.Add(buttonDateView);
            }
        }

        /// <summary>
        /// Reads the Date behind the first control in dateViewList, so Create must have run and
        /// produced at least one control. It converts that day's weekday into the number of days
        /// before it in a Sunday-first week; for example, Wednesday gives 3. If the month starts on
        /// a Sunday, it returns at once.
        /// </summary>
        private void CreateLastMonth()
        {
            ButtonDateView buttonDateView = (ButtonDateView)dateViewList[0];
            ButtonDateViewModel buttonDateViewModel = (ButtonDateViewModel)buttonDateView.DataContext;
            Date date = buttonDateViewModel.Date;
            DayOfWeek dayOfWeek = date.GetDayOfWeek();
            int incrementDay;
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return;
                case DayOfWeek.Monday:
                    incrementDay = 1;
                    break;
                case DayOfWeek.Tuesday:
                    incrementDay = 2;
                    break;
                case DayOfWeek.Wednesday:
                    incrementDay = 3;
                    break;
                case DayOfWeek.Thursday:
                    incrementDay = 4;
                    break;
                case DayOfWeek.Friday:
                    incrementDay = 5;
                    break;
                // The only weekday left at this point is Saturday, which has six days before it in
                // the week.
                default:
                    incrementDay = 6;
                    break;
            }
            DateTime dateTime = date.Day;
            dateTime.AddDays(-1);
            while (0 <= incrementDay)
            {
                incrementDay--;
            }
        }
        private void CreateNextMonth()
        {
        }
    }
}
