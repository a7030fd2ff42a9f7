namespace KM_Calendario.View
{
    /// <summary>
    /// Logica di interazione per MonthView.xaml
    /// </summary>
    public partial class MonthView : System.Windows.Controls.UserControl
    {
        public MonthView()
        {
            this.InitializeComponent();
        }

    }
}
