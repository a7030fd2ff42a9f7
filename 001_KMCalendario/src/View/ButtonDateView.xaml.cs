/*
 * Code-behind for a user control that loads its XAML content and creates its own Holidays instance
 * when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using KM_Calendario.Model;
using KM_Calendario.ViewModel;
using KM_Calendario.Schedule.View;
using KM_Calendario.Schedule.Model;

namespace KM_Calendario.View {
    /// <summary>
    /// ButtonDateView.xaml の相互作用ロジック
    /// </summary>
    public partial class ButtonDateView : UserControl {
        private KM_Calendario.Schedule.View.ScheduleListEditor scheduleView;
        private Holidays holidays;

        public ButtonDateView() {
            // This must run first, so the XAML's named elements and event hookups exist before the
            // rest of the constructor.
            this.InitializeComponent();

            // Each control gets its own Holidays object.
            this.holidays = new Holidays();
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e) {
        }
    }
}
