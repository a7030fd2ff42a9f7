/*
 * Dialog built around the Extended WPF Toolkit ColorPicker. It preselects the colour saved in
 * STACKPANRL_BACKCOLOR and returns the chosen colour as text through GetColorText.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace KM_Calendario.View
{
    /// <summary>
    /// ColorPickDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorPickDialog : Window
    {
        public ColorPickDialog()
        {
            InitializeComponent();

            //アドバンスボタンを表示しない
            this.ColorPicker.ShowAdvancedButton = false;

            // A saved value that ColorConverter cannot parse makes this constructor throw.
            this.ColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings1.Default.STACKPANRL_BACKCOLOR);
        }

        /// <summary>
        /// 選択された色を文字列型で取得する
        /// </summary>
        /// <returns>選択された色の文字列</returns>
        public String GetColorText()
        {
            return (ColorPicker.SelectedColorText);
        }
    }
}
