/*
 * Shows an exception carried by ExceptionInformation in a modal WPF window. The error level picks
 * the window title and which one of three icons is visible. The message code, the message and the
 * inner exception's message fill one text box. A stack trace fills a second box only when the
 * exception was built with an inner exception. The constructor does all of this before the window
 * is shown, and ShowDialog(int, int) can then place the window at given screen coordinates.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace CylaTro.Exception
{
    /// <summary>
    /// ExceptionDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ExceptionDialog : Window
    {
        public ExceptionDialog(ExceptionInformation exceptionInformation)
        {
            // InitializeComponent must run first, because it creates imageError, textBox_Message
            // and the other named controls that InitializeDialog writes to.
            InitializeComponent();
            InitializeDialog(exceptionInformation);
        }

        /// <summary>
        /// ダイアログを初期化を行う
        /// </summary>
        private void InitializeDialog(ExceptionInformation exceptionInformation)
        {
            // Levels other than INFORMATION (0) and WORNING (5) fall through to the Error branch,
            // so an unknown level such as 3 is shown as an error.
            switch (exceptionInformation.ErrorLevel)
            {
                case ExceptionInformation.INFORMATION:
                    Title = "Information";
                    imageError.Visibility = System.Windows.Visibility.Hidden;
                    imageInformation.Visibility = System.Windows.Visibility.Visible;
                    imageWorning.Visibility = System.Windows.Visibility.Hidden;
                    break;

                case ExceptionInformation.WORNING:
                    Title = "Worning";
                    imageError.Visibility = System.Windows.Visibility.Hidden;
                    imageInformation.Visibility = System.Windows.Visibility.Hidden;
                    imageWorning.Visibility = System.Windows.Visibility.Visible;
                    break;

                case ExceptionInformation.ERROR:
                default:
                    Title = "Error";
                    imageError.Visibility = System.Windows.Visibility.Visible;
                    imageInformation.Visibility = System.Windows.Visibility.Hidden;
                    imageWorning.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }
            // For example, a WORNING with code "SeekableXmlParser_002" gets the title "Worning
            // SeekableXmlParser_002", with four spaces between the two parts.
            Title = Title + "    " + exceptionInformation.MessageCode;

            StringBuilder message = new StringBuilder();
            message.Append(exceptionInformation.MessageCode);
            message.Append("\n\n");
            message.Append(exceptionInformation.Message);
            message.Append("\n");

            // Only the first level of inner exception is shown here; messages of exceptions nested
            // deeper are not added.
            if (exceptionInformation.InnerException != null)
            {
                System.Exception exception = exceptionInformation.InnerException;
                message.Append(exception.Message);
            }

            textBox_Message.Text = message.ToString();

            if (exceptionInformation.IsExitBaseClass)
            {
                //なぜか、スタックトレースは一個しか取れないから、基底クラスも真っ直ぐ例外を継承していくことにしましょう。それが望ましい形態だし。
                textBox_StackTrace.Text = exceptionInformation.GetBaseException().StackTrace;
            }
        }

        /// <summary>
        /// ダイアログを指定した座標に表示する
        /// </summary>
        /// <param name="positionX">ダイアログの左上隅の X 座標。</param>
        /// <param name="positionY">ダイアログの左上隅の Y 座標。</param>
        public void ShowDialog(int positionX, int positionY)
        {
            // Manual makes WPF use Left and Top as given instead of computing a position itself.
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = positionX;
            Top = positionY;
            // Calls the inherited parameterless Window.ShowDialog, which blocks until the window
            // is closed.
            this.ShowDialog();
        }

    }
}
