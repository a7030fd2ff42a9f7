/*
 * The main window shows two consecutive months side by side. Initialize applies the theme and
 * panel color saved in Settings1.Default, then InitializeCalendar builds both month views, and
 * SetTimer starts a one-minute timer whose Tick calls InitializeCalendar again. Each month view is
 * driven by a MonthViewModel set as its DataContext, and navigation replaces those view models
 * with new ones instead of changing them. The theme and foreground menu handlers save a setting
 * and then rerun Initialize, which rebuilds the calendar and restarts the timer. Window position
 * is restored from settings on startup and saved when the window unloads or closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using KM_Calendario.ViewModel;
using KM_Calendario.Model;
using KM_Calendario.View;

namespace KM_Calendario {
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window {
        /// <summary>
        /// Only SetTimer creates or replaces this timer. InitializeCalendar compares its sender
        /// with this field to tell a timer tick from a direct call, so the field must point at the
        /// timer that is running.
        /// </summary>
        private DispatcherTimer timer;

        public MainWindow() {
            InitializeComponent();

            // Initialize has to run after InitializeComponent because it uses the elements
            // StackPanel, ThisMonthView and NextMonthView, which are declared in XAML.
            this.Initialize();
        }

        /// <summary>
        /// The theme and foreground menu handlers also call this method. Any exception from the
        /// settings, the color parsing or the calendar build is caught and shown in a message box.
        /// The steps after the failing one are then skipped, so the window keeps whatever was
        /// applied before it.
        /// </summary>
        private void Initialize() {
            try {
                //setting for last used window setting.
                String theme = Settings1.Default.THEME;
                ((App)App.Current).ChangeTheme(theme);

                // STACKPANRL_BACKCOLOR holds a string that ColorConverter parses, such as "Black"
                // or "#FF000000". If the string cannot be parsed, the exception jumps straight to
                // the catch, so neither the calendar nor the timer is set up.
                String colorSetting = Settings1.Default.STACKPANRL_BACKCOLOR;
                System.Windows.Media.Color stackPanelBackColor =
                    (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(colorSetting);
                SolidColorBrush stackPanelBackBrush = new SolidColorBrush(stackPanelBackColor);
                this.StackPanel.Background = stackPanelBackBrush;

                //form initialization
                InitializeCalendar(this, new System.EventArgs());
                SetTimer();
            } catch (Exception ex) {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// When the timer ticks, the displayed month is kept and rebuilt, so day contents refresh
        /// every minute without undoing navigation. Any other sender resets the view to
        /// DateTime.Today. Example: the view shows March while today is in May; a tick rebuilds
        /// March and April, but a call from Initialize shows May and June.
        /// </summary>
        private void InitializeCalendar(object sender, EventArgs e) {
            //the timer's tick rebuilds the months that are shown.
            DateTime month = (sender == this.timer) ? ((MonthViewModel)this.ThisMonthView.DataContext).YearMonth : DateTime.Today;
            MonthViewModel thisMonthViewModel = new MonthViewModel();
            thisMonthViewModel.YearMonth = month;
            this.ThisMonthView.DataContext = thisMonthViewModel;

            MonthViewModel nextMonthViewModel = new MonthViewModel();
            // AddMonths clamps the day to the last valid day of the target month. For example,
            // January 31 plus one month gives February 28 or 29. YearMonth can therefore carry a
            // day other than the 1st, but the month is still the following one.
            nextMonthViewModel.YearMonth = month.AddMonths(1);
            this.NextMonthView.DataContext = nextMonthViewModel;
        }

        /// <summary>
        /// Initialize runs again after every theme or color change. Stopping the previous timer
        /// before replacing it keeps those repeated calls from leaving several timers that each
        /// rebuild the calendar.
        /// </summary>
        private void SetTimer() {
            if (this.timer != null) {
                this.timer.Stop();
            }
            this.timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
            // The TimeSpan arguments are hours, minutes and seconds, so this interval is one
            // minute.
            this.timer.Interval = new TimeSpan(0, 1, 0);
            // The Tick handler is InitializeCalendar itself. A tick passes the timer as sender,
            // which is how that method knows to keep the displayed month.
            this.timer.Tick += new EventHandler(this.InitializeCalendar);
            this.timer.Start();
        }

        //Window event
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Restores the position that Window_Unloaded or Window_Closing saved.
            // Window_Initialized applies the same values earlier, as soon as the window is
            // initialized.
            this.Top = Settings1.Default.TOP;
            this.Left = Settings1.Default.LEFT;
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            this.Top = Settings1.Default.TOP;
            this.Left = Settings1.Default.LEFT;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // DragMove lets the user move the borderless window by pressing the left button
            // anywhere that does not handle the press itself. It must be called while the left
            // button is down, which this event ensures.
            this.DragMove();
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e) {
            // The position is saved here and again in Window_Closing. Save writes it at once, so
            // Window_Initialized and Window_Loaded read it on the next start.
            Settings1.Default.TOP = this.Top;
            Settings1.Default.LEFT = this.Left;
            Settings1.Default.Save();
        }

        /*
        MainWindow Menu bar
            Menu item
                exit
         */

        private void MenuItemExit_Click(object sender, RoutedEventArgs e) {
            App.Current.Shutdown();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            Settings1.Default.TOP = this.Top;
            Settings1.Default.LEFT = this.Left;
            Settings1.Default.Save();
        }

        /*
        MainWindow Menu bar
            theme
                hereinafter, each files of the theme
         */

        private void MenuItemBureauBlack_Click(object sender, RoutedEventArgs e) {
            ((App)App.Current).ChangeTheme("BureauBlack");
            // The theme name is saved before Initialize runs, because Initialize reads THEME back
            // from settings and applies it again together with the panel color and the calendar.
            Settings1.Default.THEME = "BureauBlack";
            Settings1.Default.Save();
            this.Initialize();
        }

        private void MenuItemBureauBlue_Click(object sender, RoutedEventArgs e) {
            ((App)App.Current).ChangeTheme("BureauBlue");
            // Works the same way as the BureauBlack handler. The name passed to ChangeTheme and
            // the name saved must match, or the next start restores a different theme.
            Settings1.Default.THEME = "BureauBlue";
            Settings1.Default.Save();
            this.Initialize();
        }

        private void MenuItemExpressionDark_Click(object sender, RoutedEventArgs e) {
            ((App)App.Current).ChangeTheme("ExpressionDark");
            // Uses the same sequence: switch the theme, save the name, then rerun Initialize.
            Settings1.Default.THEME = "ExpressionDark";
            Settings1.Default.Save();
            this.Initialize();
        }

        private void MenuItemExpressionLight_Click(object sender, RoutedEventArgs e) {
            ((App)App.Current).ChangeTheme("ExpressionLight");
            Settings1.Default.THEME = "ExpressionLight";
            Settings1.Default.Save();
            this.Initialize();
        }

        private void MenuItemShinyBlue_Click(object sender, RoutedEventArgs e) {
            ((App)App.Current).ChangeTheme("ShinyBlue");
            Settings1.Default.THEME = "ShinyBlue";
            Settings1.Default.Save();
            this.Initialize();
        }

        private void MenuItemShinyRed_Click(object sender, RoutedEventArgs e) {
            ((App)App.Current).ChangeTheme("ShinyRed");
            Settings1.Default.THEME = "ShinyRed";
            Settings1.Default.Save();
            this.Initialize();
        }

        private void MenuItemWhistlerBlue_Click(object sender, RoutedEventArgs e) {
            ((App)App.Current).ChangeTheme("WhistlerBlue");
            Settings1.Default.THEME = "WhistlerBlue";
            Settings1.Default.Save();
            this.Initialize();
        }

        /*
        MainWindow event
            lastMonth click event
         */

        private void ButtonLastMonth_Click(object sender, RoutedEventArgs e) {
            // Both views get new MonthViewModel instances instead of having YearMonth changed on
            // the existing ones, so each view is rebound to a freshly built month. Example: if May
            // and June are shown, this handler shows April and May.
            MonthViewModel thisMonthViewModel = (MonthViewModel)this.ThisMonthView.DataContext;
            DateTime month = thisMonthViewModel.YearMonth;
            month = month.AddMonths(-1);
            thisMonthViewModel = new MonthViewModel();
            thisMonthViewModel.YearMonth = month;
            this.ThisMonthView.DataContext = thisMonthViewModel;

            // The second view is shifted from its own current month rather than recomputed from
            // the first view. The two stay one month apart only because both move by the same
            // step.
            MonthViewModel nextMonthViewModel = (MonthViewModel)this.NextMonthView.DataContext;
            DateTime nextMonth = nextMonthViewModel.YearMonth;
            nextMonth = nextMonth.AddMonths(-1);
            nextMonthViewModel = new MonthViewModel();
            nextMonthViewModel.YearMonth = nextMonth;
            this.NextMonthView.DataContext = nextMonthViewModel;
        }

        /*
        MainWindow event
            nextMonth click event
         */

        private void ButtonNextMonth_Click(object sender, RoutedEventArgs e) {
            // Mirrors ButtonLastMonth_Click with +1. Example: if May and June are shown, this
            // handler shows June and July.
            MonthViewModel thisMonthViewModel = (MonthViewModel)this.ThisMonthView.DataContext;
            DateTime month = thisMonthViewModel.YearMonth;
            month = month.AddMonths(1);
            thisMonthViewModel = new MonthViewModel();
            thisMonthViewModel.YearMonth = month;
            this.ThisMonthView.DataContext = thisMonthViewModel;

            MonthViewModel nextMonthViewModel = (MonthViewModel)this.NextMonthView.DataContext;
            DateTime nextMonth = nextMonthViewModel.YearMonth;
            nextMonth = nextMonth.AddMonths(1);
            nextMonthViewModel = new MonthViewModel();
            nextMonthViewModel.YearMonth = nextMonth;
            this.NextMonthView.DataContext = nextMonthViewModel;
        }

        /*
        MainWindow menu List click event
            color Menu click event
         */

        private void Background_Click(object sender, RoutedEventArgs e) {
            // ShowDialog blocks until the dialog closes, and the color text is read afterwards.
            // The string is saved first and then parsed the same way Initialize parses it, so the
            // panel gets the color now and again on the next start.
            ColorPickDialog dialog = new ColorPickDialog();
            dialog.Owner = this;
            dialog.ShowDialog();
            String color = dialog.GetColorText();

            Settings1.Default.STACKPANRL_BACKCOLOR = color;
            Settings1.Default.Save();

            System.Windows.Media.Color stackPanelBackColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(color);
            SolidColorBrush stackPanelBackBrush = new SolidColorBrush(stackPanelBackColor);
            this.StackPanel.Background = stackPanelBackBrush;
        }

        /*
        MainWindow menu List click event
            foreground color click event
         */

        private void ForegroundDate_Click(object sender, RoutedEventArgs e) {
            // This handler does not apply the foreground color in this window. It saves
            // FOREGROUND_DATE and reruns Initialize, which rebuilds both month views and restarts
            // the timer.
            ColorPickDialog dialog = new ColorPickDialog();
            dialog.Owner = this;
            dialog.ShowDialog();
            String color = dialog.GetColorText();

            Settings1.Default.FOREGROUND_DATE = color;
            Settings1.Default.Save();

            this.Initialize();
        }

        private void ForegroundOther_Click(object sender, RoutedEventArgs e) {
            // Same sequence as ForegroundDate_Click, but for the FOREGROUND_OTHER setting.
            ColorPickDialog dialog = new ColorPickDialog();
            dialog.Owner = this;
            dialog.ShowDialog();
            String color = dialog.GetColorText();

            Settings1.Default.FOREGROUND_OTHER = color;
            Settings1.Default.Save();

            this.Initialize();
        }
    }
}
