/*
 * View model for a month page. Setting YearMonth has DateViewCreater build the day controls for
 * that month and raises DateViewList and LabelContent so that the container reloads them.
 * LabelContent shows the month as a four-digit year, a slash and a two-digit month. ForeColor is
 * read-only and comes from the FOREGROUND_OTHER setting.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace KM_Calendario.ViewModel
{
    public class MonthViewModel : DateViewModelBase
    {

        #region フィールド

        //コンテナに追加するコントロールのリスト
        List<System.Windows.Controls.UserControl> dateViewList;

        //年月
        private DateTime yearMonth;

        #endregion

        #region プロパティ

        /// <summary>
        /// 年月を取得・設定するプロパティ
        /// </summary>
        public DateTime YearMonth
        {
            get
            {
                return ( this.yearMonth );
            }
            set
            {
                this.yearMonth = value;

                // The list is rebuilt before the change is raised, so bindings read the new
                // month's controls.
                this.CreateDateViewList();

                //リストの変更を通知
                RaisePropertyChanged("DateViewList");
                //ラベルの変更を通知
                RaisePropertyChanged("LabelContent");
            }
        }

        /// <summary>
        /// ラベルの値を返すプロパティ
        /// yyyy/MM
        /// </summary>
        public String LabelContent
        {
            get
            {
                return ( this.yearMonth.ToString("yyyy/MM") );
            }
        }

        /// <summary>
        /// 日付を格納したリストを返すプロパティ
        /// </summary>
        public List<System.Windows.Controls.UserControl> DateViewList
        {
            get
            {
                return ( this.dateViewList );
            }
        }


        //前景色
        public new String ForeColor
        {
            get
            {
                // Hides the base ForeColor with new. It has no setter and raises nothing, so a
                // changed setting shows only when the binding reads the value again.
                return (Settings1.Default.FOREGROUND_OTHER);
            }

        }

        #endregion

        public MonthViewModel()
        {
        }

        /// <summary>
        /// 日付View用のリストを作成します。
        /// </summary>
        private void CreateDateViewList()
        {
            //カレンダーのコントロールリストを作成
            Model.DateViewCreater creater = new Model.DateViewCreater(this.yearMonth);
            creater.Create();
            this.dateViewList = creater.DateViewList;
        }
    }
}
