/*
 * Code-behind for the TimeSelector user control; its constructor only loads the control's XAML.
 */
using System.Windows.Controls;

namespace KM_Calendario.Schedule.View
{
    /// <summary>
    /// TimeSelector.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeSelector : UserControl
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TimeSelector()
        {
            InitializeComponent();
        }

        #endregion
    }
}
