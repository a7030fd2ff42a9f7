/*
 * Exposes one bindable string property, StackPanelBackground. It starts as "Black" and raises
 * PropertyChanged through MvvmLight's ViewModelBase on every set.
 */
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight;
namespace KM_Calendario
{
    class MainWindowViewModel : ViewModelBase
    {
        public string StackPanelBackground
        {
            get
            {
                return stackPanelBackground;
            }

            set
            {
                stackPanelBackground = value;
                RaisePropertyChanged("StackPanelBackground");
            }
        }
        private string stackPanelBackground = "Black";
    }
}
