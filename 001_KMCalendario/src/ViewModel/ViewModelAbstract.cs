/*
 * Base for view models that are DependencyObjects and also raise PropertyChanged. PropertyChanged
 * starts with an empty handler, so raising it never finds null. ExitCommand is created once, is
 * always enabled, and calls OnRequest, which raises Request only when there is a subscriber.
 */
using System.Windows;
using System;
using System.Windows.Input;

namespace KM_Calendario.ViewModel
{
    public abstract class ViewModelAbstract : DependencyObject, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        private CommandDelegate commandDelegate;

        public ICommand ExitCommand
        {
            get
            {
                return commandDelegate ??
                       (commandDelegate = new CommandDelegate(param => this.OnRequest()));
            }
        }

        public event EventHandler Request;

        public void OnRequest()
        {
            if (this.Request != null)
            {
                this.Request(this, EventArgs.Empty);
            }
        }
    }
}
