namespace KM_Calendario.View
{
    /// <summary>
    /// Logica di interazione per DateView.xaml
    /// </summary>
    public partial class DateViewBase : System.Windows.Controls.UserControl
    {
        public DateViewBase()
        {
            this.InitializeComponent();
        }

    }
}
