/*
 * Loads schedules from the configured schedule file into an in-memory list, one 'date;text' entry
 * per line, and answers per-day queries against that list. ReadAll must run first, because until
 * then the list and every GetSchedule result are empty. ScheduleList exposes the same list object
 * that ReadAll fills, and the writer takes it over as its starting contents.
 */
using System;
using System.Collections.Generic;

namespace KM_Calendario.Model
{
    public class ScheduleReader
    {
        /// <summary>
        /// 予定リスト
        /// </summary>
        private List<Schedule> scheduleList = new List<Schedule>();

        /// <summary>
        /// 全て読み込む
        /// </summary>
        public void ReadAll()
        {
            // A missing or unreadable file is only logged, which leaves whatever was read before
            // the failure.
            try
            {
                using (System.IO.StreamReader sr = 
                    new System.IO.StreamReader(Settings1.Default.SCHEDULE_FILE))
                {
                    String str = sr.ReadLine();
                    while (str != null)
                    {
                        try
                        {
                            // 予定の文に';'があっても切らない
                            String[] token = str.Split(new char[] { ';' }, 2);
                            DateTime date = DateTime.Parse(token[0]);
                            Schedule schedule = new Schedule(date, token[1]);
                            // Entries are appended without clearing the list, so a second ReadAll
                            // call adds every line again.
                            scheduleList.Add(schedule);
                        }
                        catch (Exception exception)
                        {
                            // 読めない行を飛ばして、残りの予定を読み続ける
                            Console.Out.WriteLine(exception.Message);
                        }
                        str = sr.ReadLine();
                    }
                }
            }
            catch (Exception exception)
            {
                Console.Out.WriteLine(exception.Message);
            }
        }

        public List<Schedule> ScheduleList
        {
            get { return scheduleList; }
        }

        /// <summary>
        /// 特定の日時の予定を取得する
        /// </summary>
        public List<Schedule> GetSchedule(DateTime date)
        {
            List<Schedule> scheduleList = new List<Schedule>();

            foreach (Schedule schedule in this.scheduleList)
            {
                if (schedule.Date.Year == date.Year)
                {
                    if (schedule.Date.Month == date.Month)
                    {
                        // Matches on the calendar day only, so entries at any time on that day are
                        // returned, in list order.
                        if (schedule.Date.Date == date.Date)
                        {
                            scheduleList.Add(schedule);
                        }
                    }
                }
            }

            return scheduleList;
        }


    }
}
