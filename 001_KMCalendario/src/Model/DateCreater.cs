/*
 * Builds a Date entry for every day of one month. Each entry carries that day's schedules read
 * from the schedule file, a holiday flag from Holidays, and a week-of-month index. DateList stays
 * empty until Create runs. Create reads every schedule again on each call and appends to the same
 * list without clearing it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using KM_Calendario.Schedule.Model;
namespace KM_Calendario.Model
{
    public class DateCreater
    {
        private DateTime yearMonth;
        private List<Date> dateList;
        private Holidays holiday;
        public List<Date> DateList
        {
            get
            {
                return dateList;
            }
        }

        public DateCreater(DateTime yearMonth)
        {
            this.yearMonth = yearMonth;
            dateList = new List<Date>();
            holiday = new Holidays();
        }


        public void Create()
        {
            // 予定データ作成
            ScheduleGetter scheduleGetter = new ScheduleGetter();
            scheduleGetter.ReadAll();

            // Dateリストの作成
            // 指定した月の1日からスタート
            DateTime tempDateTime = new DateTime(yearMonth.Year, yearMonth.Month, 1);
            // The week index starts at 0 and goes up after each Saturday, so weeks run Sunday to
            // Saturday. Example: if the 1st is a Friday, the 1st and 2nd are in week 0 and Sunday
            // the 3rd starts week 1.
            int weekOfMonth = 0;
            while (tempDateTime.Month == yearMonth.Month)
            {
                // 一日の予定データを取得
                List<KM_Calendario.Schedule.Model.Schedule> scheduleList = scheduleGetter.GetScheduleList(tempDateTime);
                // assemble date
                Model.Date date = new Date(tempDateTime, scheduleList);
                // 祝日の判定
                if (holiday.GetHolidayName(tempDateTime) != null) date.IsHoliday = true;
                else date.IsHoliday = false;
                // 週の判定
                date.WeekOfMonth = weekOfMonth;
                // DateList作成
                dateList.Add(date);
                // 週の変更
                if (date.GetDayOfWeek() == DayOfWeek.Saturday) weekOfMonth++;
                // 一日プラス
                tempDateTime = tempDateTime.AddDays(1);
            }
        }
    }
}
