/*
 * Bindable state shared by calendar cells and the month view: display text, grid row and column,
 * colour names and an underline marker. Every setter stores the value and raises PropertyChanged
 * with the property's own name, and that name must match the property or bindings will not update.
 * Colours are kept as colour-name strings such as Red or Cyan, as ButtonDateViewModel sets them.
 */
using GalaSoft.MvvmLight;

namespace KM_Calendario.ViewModel
{
    public class DateViewModelBase : ViewModelBase
    {
        #region フィールド

        //表示内容
        private string content;

        //列番号
        private int columnIndex;

        //行番号
        private int rowIndex;

        //前景色
        private string foreColor;

        //背景色
        private string backColor;

        //枠線の色
        private string borderBrush;

        //下線
        private string underLine;

        #endregion

        #region プロパティ

        public string Content
        {
            get
            {
                return ( this.content );
            }
            set
            {
                this.content = value;
                RaisePropertyChanged("Content");
            }
        }

        /// <summary>
        /// Zero-based grid column, where ButtonDateViewModel puts Sunday in 0 and Saturday in 6.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return ( this.columnIndex );
            }
            set
            {
                this.columnIndex = value;
                RaisePropertyChanged("ColumnIndex");
            }
        }

        public int RowIndex
        {
            get
            {
                return ( this.rowIndex );
            }
            set
            {
                this.rowIndex = value;
                RaisePropertyChanged("RowIndex");
            }
        }

        public string ForeColor
        {
            get
            {
                return ( this.foreColor );
            }
            set
            {
                this.foreColor = value;
                RaisePropertyChanged("ForeColor");
            }
        }

        public string BackColor
        {
            get
            {
                return ( this.backColor );
            }
            set
            {
                this.backColor = value;
                RaisePropertyChanged("BackColor");
            }
        }

        public string BorderBrush
        {
            get
            {
                return ( this.borderBrush );
            }
            set
            {
                this.borderBrush = value;
                RaisePropertyChanged("BorderBrush");
            }
        }

        /// <summary>
        /// Holds either "UnderLine" or an empty string, depending on whether the day has any
        /// schedules.
        /// </summary>
        public string UnderLine
        {
            get
            {
                return ( this.underLine );
            }
            set
            {
                this.underLine = value;
                RaisePropertyChanged("UnderLine");
            }
        }

        #endregion

        public DateViewModelBase()
        {
        }
    }
}
