/*
 * Loads every schedule from the semicolon-separated schedule file into memory and answers per-day
 * queries. If the file is missing, ReadAll first creates the folder and an empty file. It then
 * parses each line as date-time; to-do; title; text; alarm; e-mail, and unescapes the two text
 * fields that ScheduleWriter escaped. A malformed line is reported in a dialog and skipped; if the
 * file cannot be opened or read, a dialog is shown and whatever was already read is kept.
 * ScheduleList and GetScheduleList return nothing until ReadAll has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaTro.Exception;

namespace KM_Calendario.Schedule.Model
{
    class ScheduleGetter
    {
        private List<Schedule> scheduleList;
        internal List<Schedule> ScheduleList
        {
            get
            {
                return scheduleList;
            }
        }

        internal ScheduleGetter()
        {
            scheduleList = new List<Schedule>();
        }

        internal void ReadAll()
        {
            try
            {
                ScheduleFileCreater scheduleFileCreater = new ScheduleFileCreater();
                string path = scheduleFileCreater.GetPath();
                // ファイルが存在しなかったらファイルを作成
                if (!File.Exists(path))
                {
                    scheduleFileCreater.Create();
                }
                using (StreamReader streamReader = new StreamReader(path))
                {
                    string readValue = streamReader.ReadLine();
                    while (readValue != null)
                    {
                        try
                        {
                            // 内容を切り出す
                            string[] values = readValue.Split(new string[] { ";" }, StringSplitOptions.None);
                            // datetime.parse
                            DateTime date = DateTime.Parse(values[0]);
                            // Only the exact lowercase "true" that ScheduleWriter writes counts as
                            // true. Anything else, including "True", reads as false.
                            bool todo = (values[1] == "true") ? true : false;
                            string title = Unescape(values[2]);
                            string scheduleText = Unescape(values[3]);
                            bool showAlarm = (values[4] == "true") ? true : false;
                            bool sendEMail = (values[5] == "true") ? true : false;
                            Schedule schedule = new Schedule(date, todo, title, scheduleText, showAlarm, sendEMail);
                            scheduleList.Add(schedule);
                        }
                        catch (Exception e)
                        {
                            // 読めない行を知らせて、残りの予定を読み続ける
                            CylaTro.Exception.ExceptionInformation ex
                                = new CylaTro.Exception.ExceptionInformation(ExceptionInformation.WORNING, "ScheduleGetter_002", e.Message);
                            new CylaTro.Exception.ExceptionDialog(ex).ShowDialog();
                        }
                        readValue = streamReader.ReadLine();
                    }
                }
            }
            catch (Exception e)
            {
                CylaTro.Exception.ExceptionInformation ex
                    = new CylaTro.Exception.ExceptionInformation(ExceptionInformation.WORNING, "ScheduleGetter_001", e.Message);
                CylaTro.Exception.ExceptionDialog dialog 
                    = new CylaTro.Exception.ExceptionDialog(ex);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// ScheduleWriterが置き換えた区切り文字と改行を戻す
        /// </summary>
        private static string Unescape(string value)
        {
            // "%25" is decoded last, so escaped text that merely looks like a code survives the
            // round trip. Example: user text "%3B" is written as "%253B", which contains no "%3B",
            // and only the final step turns it back into "%3B" rather than ";".
            return value.Replace("%3B", ";").Replace("%0D", "\r").Replace("%0A", "\n").Replace("%25", "%");
        }

        internal List<Schedule> GetScheduleList(DateTime dateTime)
        {
            // 初期化
            List<Schedule> list = new List<Schedule>();

            // 指定した日付けの予定を返す
            foreach (Schedule schedule in scheduleList)
            {
                // The final Date comparison alone decides the match, and the time within the day
                // is ignored. For example, entries at 09:00 and 18:00 on the same day both match.
                // Matches come back in the order they were read from the file.
                if (schedule.Date.Year == dateTime.Year)
                {
                    if (schedule.Date.Month == dateTime.Month)
                    {
                        if (schedule.Date.Date == dateTime.Date)
                        {
                            // 追加
                            list.Add(schedule);
                        }
                    }
                }
            }
            
            return list;
        }
    }
}
