/*
 * Code-behind for the LabelDateView user control; its constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace KM_Calendario.View
{
    /// <summary>
    /// LabelDateView.xaml の相互作用ロジック
    /// </summary>
    public partial class LabelDateView : UserControl
    {
        #region コンストラクタ
        public LabelDateView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
