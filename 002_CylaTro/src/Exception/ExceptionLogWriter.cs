/*
 * Writes one log entry for an ExceptionInformation to the file held by its LogWriter base. The
 * entry holds the timestamp, severity, message code and message, separated by the base's
 * Separator, and ends with the innermost stack trace when there is an inner exception. The
 * exception is fixed at construction, and Write can be called any number of times.
 */
using System;
using System.Text;
using System.IO;
using CylaTro.Util;

namespace CylaTro.Exception
{
    public sealed class ExceptionLogWriter : LogWriter, IDisposable
    {
        private ExceptionInformation exceptionInformation;

        /// <summary>
        /// ログ出力を行うオブジェクトを初期化する。
        /// </summary>
        /// <param name="logFile">ログファイルパス</param>
        /// <param name="append">ログに追記するかどうか</param>
        public ExceptionLogWriter(ExceptionInformation exceptionInformation, string logFile, bool append) : base(logFile, append)
        {
            this.exceptionInformation = exceptionInformation;
        }

        public void Write()
        {
            // Each call opens and closes the file; with append false the file is truncated, so
            // only the latest entry remains.
            using (StreamWriter sw = new StreamWriter(logFile, append, Encoding))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetDataTime());
                sb.Append(Separator);
                // For example, level 5 writes "WORNING" while an unlisted level 3 writes "3".
                switch (exceptionInformation.ErrorLevel)
                {
                    case ExceptionInformation.INFORMATION:
                        sb.Append(ExceptionInformation.INFORMATION_STRING);
                        break;
                    case ExceptionInformation.WORNING:
                        sb.Append(ExceptionInformation.WORNING_STRING);
                        break;
                    case ExceptionInformation.ERROR:
                        sb.Append(ExceptionInformation.ERROR_STRING);
                        break;
                    default:
                        sb.Append(exceptionInformation.ErrorLevel.ToString());
                        break;
                }
                sb.Append(Separator);
                sb.Append(exceptionInformation.MessageCode);
                sb.Append(Separator);
                sb.Append(exceptionInformation.Message);
                //スタックトレースの書き出し
                if (exceptionInformation.IsExitBaseClass)
                {
                    sb.Append(Separator);
                    // StackTrace holds line breaks between frames, so an entry with a trace spans
                    // several lines of the file.
                    sb.Append(exceptionInformation.GetBaseException().StackTrace);
                }

                sw.WriteLine(sb.ToString());
                sw.Flush();
                sw.Close();
            }
        }
    }
}
