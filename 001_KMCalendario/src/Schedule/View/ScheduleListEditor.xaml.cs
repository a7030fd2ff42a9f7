/*
 * Window that hosts the schedule list editor and closes itself when any String message arrives on
 * the default MVVM Light messenger. The view model sends "close" this way after its
 * save-or-discard prompt.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight.Messaging;

namespace KM_Calendario.Schedule.View
{
    /// <summary>
    /// ScheduleListEditor.xaml の相互作用ロジック
    /// </summary>
    public partial class ScheduleListEditor : Window
    {
        #region コンストラクタ
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScheduleListEditor()
        {
            this.InitializeComponent();

            Messenger.Default.Register<String>(this, this.Close);
        }

        /// <summary>
        /// ボタン押下による閉じるイベント
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void Close(String message)
        {
            // Calls Window.Close with no argument, and the message text is ignored.
            this.Close();
        }
        #endregion

    }
}
