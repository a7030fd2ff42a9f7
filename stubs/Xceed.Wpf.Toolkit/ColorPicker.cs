/*
 * Stand-in for the ColorPicker of the Extended WPF Toolkit, which no package registry here serves.
 * It holds only the members that View/ColorPickDialog uses: a drop-down of the named colours of
 * System.Windows.Media.Colors, preselected from SelectedColor, whose choice SelectedColorText gives
 * back as text that ColorConverter.ConvertFromString reads.
 */
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// 名前付きの色から一つを選ぶドロップダウン
    /// </summary>
    public class ColorPicker : ComboBox
    {
        private Color selectedColor = Colors.Black;

        public ColorPicker()
        {
            foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                this.Items.Add(property.Name);
            }
        }

        /// <summary>
        /// The stand-in has no advanced mode, so the value is only kept.
        /// </summary>
        public bool ShowAdvancedButton { get; set; }

        /// <summary>
        /// 選択された色。名前のある色なら、その名前を選択する
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
            set
            {
                this.selectedColor = value;
                this.SelectedItem = null;
                foreach (string name in this.Items)
                {
                    if ((Color)ColorConverter.ConvertFromString(name) == value)
                    {
                        this.SelectedItem = name;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 選択された色の名前、名前のない色なら #AARRGGBB
        /// </summary>
        public string SelectedColorText
        {
            get
            {
                return (this.SelectedItem as string) ?? this.selectedColor.ToString();
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (this.SelectedItem != null)
            {
                this.selectedColor = (Color)ColorConverter.ConvertFromString((string)this.SelectedItem);
            }
        }
    }
}
