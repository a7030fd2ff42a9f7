/*
 * Turns one Model.Date into a clickable calendar cell. Initialize derives the day text, grid
 * position, colours, today's border and the underline from the date and the user settings. The
 * cell's command opens the modal schedule list editor for that day at the saved window position
 * and stores the position afterwards. It then copies the editor's rows into the date and runs
 * Initialize again so that the underline shows the new entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

namespace KM_Calendario.ViewModel
{
    public class ButtonDateViewModel : DateViewModelBase
    {
        #region フィールド

        //日付
        private Model.Date date;

        //スケジュール編集コマンド
        private ICommand scheduleEditorCommand;

        #endregion

        #region プロパティ

        /// <summary>
        /// 日付属性
        /// </summary>
        public Model.Date Date
        {
            get
            {
                return ( this.date );
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="date">日付</param>
        public ButtonDateViewModel( Model.Date date )
        {
            this.date = date;
            this.Initialize();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 表示内容を初期化します。
        /// </summary>
        private void Initialize()
        {
            // The "dd" format gives the two-digit day of the month, so the seventh shows as 07.
            this.Content = this.date.Day.ToString("dd");

            //曜日から列を決定
            switch (this.date.GetDayOfWeek())
            {
                // The column follows the day of the week with Sunday first, from Sunday at 0 to
                // Saturday at 6.
                case DayOfWeek.Sunday:
                    this.ColumnIndex = 0;
                    break;
                case DayOfWeek.Monday:
                    this.ColumnIndex = 1;
                    break;
                case DayOfWeek.Tuesday:
                    this.ColumnIndex = 2;
                    break;
                case DayOfWeek.Wednesday:
                    this.ColumnIndex = 3;
                    break;
                case DayOfWeek.Thursday:
                    this.ColumnIndex = 4;
                    break;
                case DayOfWeek.Friday:
                    this.ColumnIndex = 5;
                    break;
                case DayOfWeek.Saturday:
                    this.ColumnIndex = 6;
                    break;
            }

            //週から行を決定
            this.RowIndex = this.date.WeekOfMonth;

            //テーマから前景色を決定
            switch (Settings1.Default.THEME)
            {
                // Maps the THEME setting to a foreground colour name, and any theme not listed
                // falls to WhiteSmoke.
                case "BureauBlack":
                    this.ForeColor = "Blue";
                    break;
                case "BureauBlue":
                    this.ForeColor = "Black";
                    break;
                case "WhistlerBlue":
                    this.ForeColor = "Black";
                    break;
                default:
                    this.ForeColor = "WhiteSmoke";
                    break;
            }
            this.ForeColor = Settings1.Default.FOREGROUND_DATE;

            //祝日・土日の背景色
            if (this.date.IsHoliday == true)
            {
                // A holiday takes the red background whatever its weekday, because this check
                // comes before the Saturday check. Other weekdays leave BackColor unset.
                this.BackColor = "Red";
            }
            else if (this.date.GetDayOfWeek() == DayOfWeek.Sunday)
            {
                this.BackColor = "Red";
            }
            else if (this.date.GetDayOfWeek() == DayOfWeek.Saturday)
            {
                this.BackColor = "Cyan";
            }

            //今日の枠線
            if (this.date.Day.Date == DateTime.Today.Date)
            {
                // Only the cell whose calendar date equals today's gets the red border; comparing
                // .Date ignores the time of day.
                this.BorderBrush = "Red";
            }

            //スケジュールがある場合は下線
            List<Schedule.Model.Schedule> scheduleList = this.date.ScheduleList;
            // ScheduleList must not be null here. Any entry at all, including one just added in
            // the editor and copied back, turns the underline on.
            if (scheduleList.Count > 0)
            {
                this.UnderLine = "UnderLine";
            }
            else
            {
                this.UnderLine = "";
            }
        }

        #endregion

        #region コマンド

        /// <summary>
        /// スケジュール編集コマンドを取得
        /// </summary>
        public ICommand ScheduleEditorCommand
        {
            get
            {
                if (this.scheduleEditorCommand == null)
                {
                    this.scheduleEditorCommand = new RelayCommand(
                        () => this.ScheduleEditorCommandExecute(),      // 実行したい処理
                        () => this.CanScheduleEditorCommandExecute()    // コマンドの可否判定
                    );
                }
                return scheduleEditorCommand;
            }
        }

        /// <summary>
        /// スケジュール編集画面を表示します。
        /// </summary>
        private void ScheduleEditorCommandExecute()
        {
            // The editor receives only the DateTime of this date and loads that day's rows from
            // storage itself.
            Schedule.ViewModel.ScheduleListEditorViewModel viewModel = new Schedule.ViewModel.ScheduleListEditorViewModel(this.date.Day);
            Schedule.View.ScheduleListEditor editor = new Schedule.View.ScheduleListEditor();
            editor.DataContext = viewModel;
            // TOP and LEFT are shared settings, so every day's editor opens where the last one was
            // closed.
            editor.Top = Settings1.Default.TOP;
            editor.Left = Settings1.Default.LEFT;
            // ShowDialog blocks until the editor closes, so the lines below run after the
            // save-or-discard choice is finished.
            editor.ShowDialog();

            //ウィンドウ位置を保存
            Settings1.Default.TOP = editor.Top;
            Settings1.Default.LEFT = editor.Left;
            Settings1.Default.Save();

            // Copies the editor's final collection into the date so that this cell's display
            // matches what the editor last held.
            this.date.ScheduleList = new List<Schedule.Model.Schedule>(viewModel.ScheduleList);
            this.Initialize();
        }

        /// <summary>
        /// スケジュール編集可否判定
        /// </summary>
        /// <returns>true:処理可 , false:処理不可</returns>
        private Boolean CanScheduleEditorCommandExecute()
        {
            return ( true );
        }

        #endregion
    }
}
