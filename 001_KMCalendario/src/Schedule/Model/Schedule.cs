/*
 * Represents one calendar entry and also serves as an MvvmLight view model. It holds a date, the
 * time as separate hour and minute strings, a to-do flag, a title, a body text, and alarm and
 * e-mail flags. The setters of DateText, HourText, MinuteText, Title, ScheduleText, ShowAlarm and
 * SendEMail set isUpdate, while the constructor used when reading the file clears it. Four
 * RelayCommands, created on first use, step HourText and MinuteText up or down with wrap-around;
 * they go through the property setters, so bindings refresh. ScheduleWriter saves HourText and
 * MinuteText rather than the time inside Date.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using System.Windows.Input;
namespace KM_Calendario.Schedule.Model
{
    public class Schedule : ViewModelBase
    {
        /// <summary>
        /// False only for an entry built by the six-argument constructor and not edited since. True
        /// for an entry made with the parameterless constructor or changed through one of the
        /// setters listed above.
        /// </summary>
        private bool isUpdate;
        private DateTime date;
        private string dateText;
        private bool todo;
        private string title;
        private string scheduleText;
        private bool showAlarm;
        private bool sendEMail;
        /// <summary>
        /// These defaults apply only to entries made with the parameterless constructor. The
        /// six-argument constructor overwrites them from the date.
        /// </summary>
        private string hourText = "12";
        private string minuteText = "30";

        internal bool IsUpdate
        {
            get
            {
                return isUpdate;
            }
            set
            {
                isUpdate = value;
            }
        }
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public string DateText
        {
            get
            {
                // toDoなら空白
                if (todo)
                {
                    return "";
                }
                // The getter reads the time from date, not from dateText or the hour and minute
                // texts. A time changed through the commands therefore does not show here until
                // Date is set. Example: a Date at 09:05 gives "09:05", and a to-do gives "".
                return date.ToString("HH:mm");
            }
            set
            {
                // The setter keeps the trimmed text only to decide the to-do flag and never
                // changes date. A null value throws at Trim.
                dateText = value;
                // 空白を入れていたらCancel（空白を入れることは想定していない）
                dateText = dateText.Trim();

                // Example: "  " trims to "" and makes the entry a to-do, while "10:00" makes it a
                // timed entry.
                todo = (dateText == "") ? true : false;
                // 更新のチェック
                this.isUpdate = true;
            }
        }
        internal bool ToDo
        {
            get
            {
                return todo; 
            }
        }

        /// <summary>
        /// The text is stored as given, with no range check. The step commands parse it with
        /// int.Parse, so text that is not an integer makes them throw.
        /// </summary>
        public string HourText
        {
            get
            {
                return hourText;
            }
            set
            {
                hourText = value;
                this.isUpdate = true;
                this.RaisePropertyChanged("HourText");
            }
        }
        public string MinuteText
        {
            get
            {
                return minuteText;
            }
            set
            {
                minuteText = value;
                this.isUpdate = true;
                this.RaisePropertyChanged("MinuteText");
            }
        }
        /// <summary>
        /// These fields are the wrap-around bounds for the step commands: hours 0 to 23 and minutes
        /// 0 to 59.
        /// </summary>
        private int hourMin = 0;
        private int hourMax = 23;
        private int minuteMin = 0;
        private int minuteMax = 59;

        
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                title = value;
                isUpdate = true;
            }
        }
        public string ScheduleText
        {
            get
            {
                return scheduleText;
            }
            set
            {
                scheduleText = value;
                this.isUpdate = true;
            }
        }

        public bool ShowAlarm
        {
            get
            {
                return showAlarm;
            }
            set
            {
                showAlarm = value;
                isUpdate = true;
            }
        }

        public bool SendEMail
        {
            get
            {
                return sendEMail;
            }
            set
            {
                sendEMail = value;
                isUpdate = true;
            }
        }

        /// <summary>
        /// 既存の予定作成用
        /// </summary>
        /// <param name="date"></param>
        /// <param name="todo"></param>
        /// <param name="title"></param>
        /// <param name="scheduleText"></param>
        /// <param name="showAlarm"></param>
        /// <param name="sendEMail"></param>
        internal Schedule(DateTime date, bool todo, string title, string scheduleText, bool showAlarm, bool sendEMail)
        {
            this.date = date;
            // "HH" gives a two-digit 24-hour value. For example, a time of 07:05 yields "07" and
            // "05".
            this.hourText = date.ToString("HH");
            this.minuteText = date.ToString("mm");
            this.todo = todo;
            this.title = title;
            this.scheduleText = scheduleText;
            this.showAlarm = showAlarm;
            this.sendEMail = sendEMail;
            // A schedule just read from the file counts as unchanged.
            this.isUpdate = false;
        }
        public Schedule()
        {
            // A new entry starts as a changed to-do with date left at DateTime's default value.
            // Its hour and minute texts keep their defaults of "12" and "30".
            this.isUpdate = true;
            todo = true;
        }

        

        #region kari
        #region HourUpCommad
        /// <summary>
        /// HourUpCommad
        /// </summary>
        private ICommand hourUpCommand;

        /// <summary>
        /// HourUpCommadのCommadプロパティを取得
        /// </summary>
        public ICommand HourUpCommand
        {
            get
            {
                // The command is created on first read and then reused, so every binding gets the
                // same instance.
                if (this.hourUpCommand == null)
                {
                    this.hourUpCommand
                        = new RelayCommand(HourUpCommandExecute, CanHourUpCommandExecute);
                }

                return this.hourUpCommand;
            }
        }

        /// <summary>
        /// HourUpCommand_実行
        /// </summary>
        private void HourUpCommandExecute()
        {
            // Example: "23" becomes 24, which is above hourMax, so it wraps to 0 and is written as
            // "00". Setting HourText raises the change notification and sets isUpdate.
            int hour = int.Parse(hourText);
            hour++;
            if(hour>hourMax)
            {
                hour = hourMin;
            }
            HourText = hour.ToString("D2");
        }

        /// <summary>
        /// HourUpCommand_実行可能条件
        /// </summary>
        /// <returns>実行可能フラグ</returns>
        private bool CanHourUpCommandExecute()
        {
            // Always true, so controls bound to the command are never disabled.
            return true;
        }
        #endregion
        #region HourDownCommad
        /// <summary>
        /// HourDownCommad
        /// </summary>
        private ICommand hourDownCommand;

        /// <summary>
        /// HourDownCommadのCommadプロパティを取得
        /// </summary>
        public ICommand HourDownCommand
        {
            get
            {
                if (this.hourDownCommand == null)
                {
                    this.hourDownCommand
                        = new RelayCommand(HourDownCommandExecute, CanHourDownCommandExecute);
                }

                return this.hourDownCommand;
            }
        }

        /// <summary>
        /// HourDownCommand_実行
        /// </summary>
        private void HourDownCommandExecute()
        {
            int hour = int.Parse(hourText);
            hour--;
            if(hour<hourMin)
            {
                // Example: "00" becomes -1, which is below hourMin, so it wraps to 23 and is
                // written as "23".
                hour = hourMax;
            }
            HourText = hour.ToString("D2");
        }

        /// <summary>
        /// HourDownCommand_実行可能条件
        /// </summary>
        /// <returns>実行可能フラグ</returns>
        private bool CanHourDownCommandExecute()
        {
            return true;
        }
        #endregion
        #region MinuteUpCommad
        /// <summary>
        /// MinuteUpCommad
        /// </summary>
        private ICommand minuteUpCommand;

        /// <summary>
        /// MinuteUpCommadのCommadプロパティを取得
        /// </summary>
        public ICommand MinuteUpCommand
        {
            get
            {
                if (this.minuteUpCommand == null)
                {
                    this.minuteUpCommand
                        = new RelayCommand(MinuteUpCommandExecute, CanMinuteUpCommandExecute);
                }

                return this.minuteUpCommand;
            }
        }

        /// <summary>
        /// MinuteUpCommand_実行
        /// </summary>
        private void MinuteUpCommandExecute()
        {
            int minute = int.Parse(minuteText);
            minute++;
            if(minute>minuteMax)
            {
                // Minutes wrap without carrying into the hour. For example, 12:59 stepped up
                // becomes 12:00, not 13:00.
                minute = minuteMin;
            }
            MinuteText = minute.ToString("D2");
        }

        /// <summary>
        /// MinuteUpCommand_実行可能条件
        /// </summary>
        /// <returns>実行可能フラグ</returns>
        private bool CanMinuteUpCommandExecute()
        {
            return true;
        }
        #endregion
        #region MinuteDownCommad
        /// <summary>
        /// MinuteDownCommad
        /// </summary>
        private ICommand minuteDownCommand;

        /// <summary>
        /// MinuteDownCommadのCommadプロパティを取得
        /// </summary>
        public ICommand MinuteDownCommand
        {
            get
            {
                if (this.minuteDownCommand == null)
                {
                    this.minuteDownCommand
                        = new RelayCommand(MinuteDownCommandExecute, CanMinuteDownCommandExecute);
                }

                return this.minuteDownCommand;
            }
        }

        /// <summary>
        /// MinuteDownCommand_実行
        /// </summary>
        private void MinuteDownCommandExecute()
        {
            int minute = int.Parse(minuteText);
            minute--;
            if(minute<minuteMin)
            {
                // Example: "00" steps down to "59" and the hour stays the same.
                minute = minuteMax;
            }
            MinuteText = minute.ToString("D2");
        }

        /// <summary>
        /// MinuteDownCommand_実行可能条件
        /// </summary>
        /// <returns>実行可能フラグ</returns>
        private bool CanMinuteDownCommandExecute()
        {
            return true;
        }
        #endregion
        #endregion

       
    }
}
