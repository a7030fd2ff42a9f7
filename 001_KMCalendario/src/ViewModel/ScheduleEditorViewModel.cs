/*
 * Holds the text of a schedule, its date and a window title. Schedule and Title raise
 * PropertyChanged through ViewModelAbstract, while DateTime does not. AddSchedule adds new text on
 * a fresh line after the existing schedule.
 */
using System.Windows;
using System;
using System.Text;

namespace KM_Calendario.ViewModel
{
    class ScheduleEditorViewModel : ViewModelAbstract
    {
        #region フィールド
        private DateTime dateTime;

        /// <summary>
        /// スケジュール
        /// </summary>
        private string schedule;

        private string title;
        #endregion

        #region プロパティ
        public DateTime DateTime { get { return (dateTime); } set { this.dateTime = value; } }

        /// <summary>
        /// スケジュール取得と設定
        /// </summary>
        public string Schedule
        {
            get
            {
                return ( schedule );
            }
            set
            {
                schedule = value;
                RaisePropertyChanged("Schedule");
            }
        }

        /// <summary>
        /// ウィンドウのタイトル取得と設定
        /// </summary>
        public string Title
        {
            get
            {
                return(title);
            }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        #endregion

        #region コンストラクタ
        public ScheduleEditorViewModel( string schedule )
        {
            // The field is set directly, so no change is raised during construction.
            this.schedule = schedule;
        }

        public ScheduleEditorViewModel()
        {
            this.schedule = "";
        }
        #endregion

        #region メソッド

        /// <summary>
        /// スケジュールを追加します
        /// </summary>
        /// <param name="schedule">追加するスケジュール</param>
        public void AddSchedule( string schedule )
        {
            // A newline always comes before the added text, so "A" plus "B" gives "A\nB" and the
            // empty default gives "\nB". The Schedule setter then notifies bindings.
            StringBuilder builder = new StringBuilder();
            builder.Append(this.schedule);
            builder.Append("\n");
            builder.Append(schedule);
            this.Schedule = builder.ToString();
        }
        #endregion
    }
}
