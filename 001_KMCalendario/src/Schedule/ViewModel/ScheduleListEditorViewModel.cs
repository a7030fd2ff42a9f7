/*
 * Backs the modal editor for one day's schedules. Initialize reads every stored schedule through
 * ScheduleGetter and exposes that day's rows as an ObservableCollection for the window to bind.
 * Adding or deleting a row sets isUpdate, while edits inside a row are tracked by that row's own
 * IsUpdate flag. Save hands the rows to ScheduleWriter, or deletes the day when no rows are left,
 * and then clears both kinds of flag; cancel reloads from storage. Close asks whether to save when
 * either flag is set, then sends a "close" string message that the editor window listens for.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using CylaTro.Exception;

namespace KM_Calendario.Schedule.ViewModel
{
    class ScheduleListEditorViewModel : ViewModelBase
    {
        #region フィールド
        //日付
        private DateTime date;

        //スケジュールリスト
        private ObservableCollection<Model.Schedule> scheduleList;

        //操作行
        private int currentRow;

        //スケジュール更新フラグ
        private Boolean isUpdate;

        //コマンド

        //保存
        private ICommand saveCommand;

        //取消
        private ICommand cancelCommand;

        //閉じる
        private ICommand closeCommand;

        //行挿入
        private ICommand addRowCommand;

        //行削除
        private ICommand deleteRowCommand;

        #endregion

        #region プロパティ

        /// <summary>
        /// 日付属性
        /// </summary>
        internal DateTime Date
        {
            // Setting a new date discards the current rows and reloads that day's schedules from
            // storage, so any unsaved changes are lost.
            set
            {
                date         = value;
                //リスト初期化
                this.Initialize();
            }
        }

        //ウィンドウのタイトル
        public String Title { get { return ( date.ToString("MM/dd") + "        Schedule List Editor" ); } }

        /// <summary>
        /// スケジュールリスト属性
        /// </summary>
        public ObservableCollection<Model.Schedule> ScheduleList
        {
            get
            {
                return ( this.scheduleList );
            }
            set
            {
                // A new collection is assigned here rather than the old one being changed. Raising
                // ScheduleList is what makes the bound grid rebind to the reloaded rows.
                this.scheduleList = value;
                //スケジュールリストの変更を通知
                RaisePropertyChanged("ScheduleList");
            }
        }

        /// <summary>
        /// 操作行属性
        /// </summary>
        public int CurrentRow { get { return ( currentRow ); } set { this.currentRow = value; }}

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="date">日付</param>
        internal ScheduleListEditorViewModel( DateTime date )
        {
            // The field is set directly rather than through the Date setter, so the schedules load
            // only once, in Initialize below.
            this.date = date;
            // Starts clean because no rows have been added or deleted yet.
            this.isUpdate = false;
            this.Initialize();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// スケジュール初期化
        /// </summary>
        private void  Initialize()
        {
            Model.ScheduleGetter getter = new Model.ScheduleGetter(); 
            // ReadAll must run before GetScheduleList, which filters what was read down to the
            // rows for date. Every open and every cancel reads the whole store again.
            getter.ReadAll();
            List<Model.Schedule> scheduleList = getter.GetScheduleList(date);

            // The filtered rows go in through the property setter, so PropertyChanged fires and
            // the grid shows them.
            this.ScheduleList = new ObservableCollection<Model.Schedule>(scheduleList);
        }

        #endregion

        #region コマンド

        /// <summary>
        /// 保存ボタンのコマンドを取得
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // The command is built on the first read and the same instance is reused after
                // that; the other commands below follow the same pattern.
                if (this.saveCommand == null)
                {
                    this.saveCommand = new RelayCommand(
                        () => this.SaveCommandExecute(),    // 実行したい処理
                        () => this.CanSaveCommandExecute()  // コマンドの可否判定
                    );
                }
                return saveCommand;
            }
        }

        /// <summary>
        /// 保存ボタン押下処理
        /// </summary>
        private void SaveCommandExecute()
        {
            try
            {
                Model.ScheduleWriter writer       = new Model.ScheduleWriter();

                // The writer receives a List built from the collection, while the loop below walks
                // the collection itself.
                List<Model.Schedule> scheduleList = new List<Model.Schedule>(this.scheduleList);
                IEnumerator<Model.Schedule> enumerator  = this.scheduleList.GetEnumerator( );

                // An empty list means every row for the day was removed, so the day's stored
                // entries are deleted instead of updated.
                if( scheduleList.Count > 0)
                {
                    while (enumerator.MoveNext( ) == true)
                    {
                        if( enumerator.Current.ToDo == true )
                        {
                             enumerator.Current.Date = date;
                        }
                    }
                    writer.UpdateScheduleList(scheduleList);
                }
                else
                {
                    writer.DeleteScheduleList(date);
                }
                // Write runs in both branches and persists either the update or the deletion.
                writer.Write();

                // A fresh enumerator is taken because the first one may already have run to its
                // end.
                enumerator = this.scheduleList.GetEnumerator();
                while (enumerator.MoveNext() == true)
                {
                    //更新フラグをオフにする
                    enumerator.Current.IsUpdate = false;
                }
                // The flags are cleared only after Write returns. If anything above throws,
                // control goes to the catch with every flag still set, so Close will still offer
                // to save.
                this.isUpdate = false;
            }
            catch (Exception ex)
            {
                // A failure while saving is shown in a modal ExceptionDialog with this class's
                // identifier and the exception message, and it is not passed on to the caller.
                ExceptionInformation information = new ExceptionInformation(ExceptionInformation.WORNING, "ScheduleListEditorViewModel_001", ex.Message);
                ExceptionDialog dialog = new ExceptionDialog(information);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// 保存ボタン押下可否判定
        /// </summary>
        /// <returns> true:押下可 , false:押下不可 </returns>
        private Boolean CanSaveCommandExecute()
        {
            // Save is always enabled, even when nothing has changed.
            return ( true );
        }


        /// <summary>
        /// 取消ボタンのコマンドを取得
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(
                        () => this.CancelCommandExecute(),  // 実行したい処理
                        () => this.CanCancelCommandExecute()    // コマンドの可否判定
                    );
                }
                return cancelCommand;
            }
        }

        /// <summary>
        /// 取消ボタン押下処理を行います。
        /// </summary>
        private void CancelCommandExecute()
        {
            //スケジュールを初期化する
            this.Initialize();
            // Cancel drops added and deleted rows by reloading from storage, so the collection
            // flag is reset as well.
            this.isUpdate = false;
        }

        /// <summary>
        /// 取消ボタン押下判定
        /// </summary>
        /// <returns>true 押下可能 , false 押下不可能 </returns>
        private Boolean CanCancelCommandExecute()
        {
            return ( true );
        }

        //閉じるボタンのコマンド
        public ICommand CloseCommand
        {
            get
            {
                if (this.closeCommand == null)
                {
                    this.closeCommand = new RelayCommand(
                        () => this.CloseCommandExecute(),   // 実行したい処理
                        () => this.CanCloseCommandExecute() // コマンドの可否判定
                    );
                }
                return closeCommand;
            }
        }


        /// <summary>
        /// 閉じるボタン押下処理を行います。
        /// </summary>
        private void CloseCommandExecute()
        {
            // isUpdate covers rows that were added or deleted. Edits inside existing rows are
            // found by the per-row IsUpdate scan in the else branch.
            if (this.isUpdate == true)
            {
                MessageBoxResult result;
                result = MessageBox.Show
                        ("スケジュールが更新されています。保存しますか？",
                        "Schedule List Editor 確認ダイアログ",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);
                // Yes saves the rows. No reloads them, so the collection the calendar copies after
                // closing holds the stored rows rather than the discarded edits.
                if (result == MessageBoxResult.Yes)
                {
                    this.SaveCommandExecute();
                }
                else
                {
                    this.CancelCommandExecute();
                }
            }
            else
            {
                // Looks for the first row whose own IsUpdate flag is set.
                IEnumerator<Model.Schedule> enumerator = this.scheduleList.GetEnumerator();
                while (enumerator.MoveNext() == true)
                {
                    //更新フラグが有効な場合
                    if (enumerator.Current.IsUpdate == true)
                    {
                        MessageBoxResult result;
                        result = MessageBox.Show
                                ("スケジュールが更新されています。保存しますか？",
                                "Schedule List Editor 確認ダイアログ",
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            this.SaveCommandExecute();
                        }
                        else
                        {
                            this.CancelCommandExecute();
                        }
                        // Stops at the first changed row, so the user is asked at most once
                        // however many rows changed.
                        break;
                    }
                }
            }
            //Viewに通知する
            MessengerInstance.Send("close");
        }

        /// <summary>
        /// 閉じるボタン押下判定を行います。
        /// </summary>
        /// <returns>true:処理可  , false 処理不可 </returns>
        private Boolean CanCloseCommandExecute()
        {
            return ( true );
        }


        //行挿入
        public ICommand AddRowCommand
        {
            get
            {
                if (this.addRowCommand == null)
                {
                    this.addRowCommand = new RelayCommand(
                        () => this.AddRowCommandExecute(),    // 実行したい処理
                        () => this.CanAddRowCommandExecute()  // コマンドの可否判定
                    );
                }
                return addRowCommand;
            }
        }

        /// <summary>
        /// 行挿入ボタン押下処理を実行します。
        /// </summary>
        private void AddRowCommandExecute()
        {
            this.scheduleList.Add(new Model.Schedule());
            // Marks the collection as changed so that Close will offer to save.
            this.isUpdate = true;
        }

        /// <summary>
        /// 行挿入ボタン押下可否
        /// </summary>
        private Boolean CanAddRowCommandExecute()
        {
            return ( true );
        }


        //行削除
        public ICommand DeleteRowCommand
        {
            get
            {
                if (this.deleteRowCommand == null)
                {
                    this.deleteRowCommand = new RelayCommand(
                        () => this.DeleteRowCommandExecute(),   // 実行したい処理
                        () => this.CanDeleteRowCommandExecute() // コマンドの可否判定
                    );
                }
                return deleteRowCommand;
            }
        }


        /// <summary>
        /// 行削除ボタン押下処理を実行します。
        /// </summary>
        private void DeleteRowCommandExecute()
        {
            // 行が選ばれていなければ何もしない
            if (this.currentRow < 0 || this.currentRow >= this.scheduleList.Count)
            {
                return;
            }
            // CurrentRow is zero-based, so the prompt shows it plus one: a CurrentRow of 2 asks
            // about row 3.
            int row = this.currentRow + 1;
            MessageBoxResult result;
            result = MessageBox.Show
                    (row.ToString() + "行目を削除しますか？",
                    "Schedule List Editor 確認ダイアログ",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The check above keeps CurrentRow between 0 and Count-1. The row leaves only the
                // collection and stays in storage until Save.
                this.scheduleList.RemoveAt(this.currentRow);
                this.isUpdate = true;
            }
        }

        /// <summary>
        /// 行削除ボタン押下可否
        /// </summary>
        private Boolean CanDeleteRowCommandExecute()
        {
            return ( true );
        }
        #endregion
    }
}
