/*
 * Lets the user edit schedule text for one date and saves it when the window closes. Any key press
 * or text change marks the window as updated. On close, and only if the window was updated, the
 * text is split into lines, and each line is stored as a schedule at the view model's date through
 * ScheduleWriter.
 */
using KM_Calendario.Model;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KM_Calendario.View
{
    /// <summary>
    /// ScheduleEditor.xaml の相互作用ロジック
    /// </summary>
    public partial class ScheduleEditor : Window
    {
        private Boolean isUpdate;
        
        public ScheduleEditor()
        {
            InitializeComponent();
            isUpdate = false;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            isUpdate = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (isUpdate)
            {
                ScheduleWriter scheduleWriter = new ScheduleWriter();
                ViewModel.ScheduleEditorViewModel viewModel = (ViewModel.ScheduleEditorViewModel)this.DataContext;
                DateTime date = viewModel.DateTime;
                String text = viewModel.Schedule;
                // Each line becomes its own entry, so three lines yield three schedules sharing
                // one date, and an empty line yields one with empty text.
                String[] token = text.Split('\n');
                for (int i = 0; i < token.Length; i++)
                {
                    Model.Schedule schedule = new Model.Schedule(date, token[i]);
                    scheduleWriter.AddSchedule(schedule);
                }
                scheduleWriter.Write();
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            isUpdate = true;
        }
    }
}
