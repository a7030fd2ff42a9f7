/*
 * Holds the full list of schedules and rewrites the schedule file from it. The constructor loads
 * the current file through ScheduleGetter. Callers then add, replace or delete entries in memory,
 * and nothing reaches the file until Write runs. Write sorts the entries by Date and overwrites
 * the whole file, one line per entry, in the format ScheduleGetter parses. Replacing and deleting
 * work per calendar day, so all of a day's entries are removed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CylaTro.Exception;

namespace KM_Calendario.Schedule.Model
{
    class ScheduleWriter
    {
        private List<Schedule> scheduleList;
        internal ScheduleWriter()
        {
            scheduleList = new List<Schedule>();
            // ScheduleGetter reports its own errors. If the file could not be read, this list is
            // partial or empty, and a later Write saves just that list.
            ReadAll();
        }

        internal void Write()
        {
            // ファイルに書き込む前にソートする
            try
            {
                // Sorting happens before the file is opened, so the lines are written in date and
                // time order.
                Sort();
                // Only the path is taken from ScheduleFileCreater; the file is not created through
                // it here. StreamWriter creates or truncates the file at that path, which needs
                // the folder that ReadAll creates in the constructor when it is missing.
                ScheduleFileCreater scheduleFileCreater = new ScheduleFileCreater();
                string path = scheduleFileCreater.GetPath();
                // ファイル作成
                using (StreamWriter streamWriter = new StreamWriter(path))
                {
                    foreach (Schedule schedule in scheduleList)
                    {
                        StringBuilder sb = new StringBuilder();
                        // The time comes from HourText and MinuteText, not from Date, so edits
                        // made through the step commands are what gets saved. The trailing space
                        // in the format separates the date from the time, as in "yyyy/MM/dd
                        // 09:05".
                        sb.Append(schedule.Date.ToString("yyyy/MM/dd "));
                        sb.Append(schedule.HourText);
                        sb.Append(":");
                        sb.Append(schedule.MinuteText);
                        sb.Append(";");
                        if (schedule.ToDo) sb.Append("true");
                        else sb.Append("false");
                        sb.Append(";");
                        // Escaping stops a ';' or a line break in the title or text from splitting
                        // the record into extra fields or lines when it is read back.
                        sb.Append(Escape(schedule.Title));
                        sb.Append(";");
                        sb.Append(Escape(schedule.ScheduleText));
                        sb.Append(";");
                        if (schedule.ShowAlarm) sb.Append("true");
                        else sb.Append("false");
                        sb.Append(";");
                        if(schedule.SendEMail) sb.Append("true");
                        else sb.Append("false");
                        streamWriter.WriteLine(sb.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                CylaTro.Exception.ExceptionInformation ex
                    = new CylaTro.Exception.ExceptionInformation(ExceptionInformation.WORNING, "ScheduleWriter_001", e.Message);
                CylaTro.Exception.ExceptionDialog dialog
                    = new CylaTro.Exception.ExceptionDialog(ex);
                dialog.ShowDialog();
                // 保存できなかったことを呼び出し元に伝える
                throw;
            }
        }

        /// <summary>
        /// 区切り文字と改行を、ScheduleGetterが戻せる形に置き換える
        /// </summary>
        private static string Escape(string value)
        {
            // A null value passes through unchanged. StringBuilder.Append with a null string
            // appends nothing, so a null title is saved as an empty field and reads back as "".
            if (value == null) return value;
            // '%' has to be escaped first; otherwise the '%' in the "%3B" produced for a ';' would
            // itself become "%25". Example: "50%;" becomes "50%25%3B" and reads back as "50%;".
            return value.Replace("%", "%25").Replace(";", "%3B").Replace("\r", "%0D").Replace("\n", "%0A");
        }

        private void ReadAll()
        {
            ScheduleGetter scheduleGetter = new ScheduleGetter();
            scheduleGetter.ReadAll();
            scheduleList = scheduleGetter.ScheduleList;
        }

        /// <summary>
        /// A sort error is shown in a dialog and swallowed, so Write goes on and saves the list
        /// unsorted. List.Sort is not stable, so entries with the same Date can swap order.
        /// </summary>
        private void Sort()
        {
            try
            {
                // scheduleListをソートする
                scheduleList.Sort(new ScheduleComparer());
            }
            catch (Exception e)
            {
                CylaTro.Exception.ExceptionInformation ex
                    = new CylaTro.Exception.ExceptionInformation(ExceptionInformation.WORNING, "ScheduleWriter_002", e.Message);
                CylaTro.Exception.ExceptionDialog dialog
                    = new CylaTro.Exception.ExceptionDialog(ex);
                dialog.ShowDialog();
            }
        }

        internal void AddScheduleList(List<Schedule> scheduleList)
        {
            // Addを使うと、[List<Schedule> のListが入れ子式のListになってしまう。
            this.scheduleList.AddRange(scheduleList);
        }

        // 同じ日付のデータがあったらその日付のデータを削除した後Add
        internal void UpdateScheduleList(List<Schedule> scheduleList)
        {
            // The list passed in must be non-empty; otherwise this index throws. Only the day of
            // its first entry is cleared, and entries in it for other days are added without
            // clearing their days.
            DateTime dateTime = scheduleList[0].Date;
            // The index moves on only when nothing was removed. Example: with [A on day 1, B on
            // day 1, C on day 2] and day 1 as the target, i=0 removes A, B shifts to 0 and is
            // removed, C is then kept at 0, and i becomes 1, which ends the loop.
            for (int i = 0; i < this.scheduleList.Count; )
            {
                if (this.scheduleList[i].Date.Year == dateTime.Year)
                {
                    if (this.scheduleList[i].Date.Month == dateTime.Month)
                    {
                        if (this.scheduleList[i].Date.Date == dateTime.Date)
                        {
                            this.scheduleList.RemoveAt(i);
                            // indexがずれるので、そのままの場所で見かなおす。
                            continue;
                        }
                    }
                }
                i++;
            }
            AddScheduleList(scheduleList);
        }

        // 指定した日付を削除
        internal void DeleteScheduleList(DateTime date)
        {
            // Removes every entry on that calendar day, whatever its time. If no entry matches,
            // the list is unchanged. Changes reach the file only through Write.
            for (int i = 0; i < scheduleList.Count; )
            {
                if (scheduleList[i].Date.Year == date.Year)
                {
                    if (scheduleList[i].Date.Month == date.Month)
                    {
                        if (scheduleList[i].Date.Date == date.Date)
                        {
                            scheduleList.RemoveAt(i);
                            // indexがずれるので、そのままの場所で見かなおす。
                            continue;
                        }
                    }
                }
                i++;
            }
        }
    }
}
