/*
 * Writes timestamped lines to a text file. Each write opens the file with the path, append flag
 * and encoding held here, writes, and closes it again, so nothing stays open between calls.
 * Callers can change Encoding and Separator, but only subclasses such as ExceptionLogWriter can
 * read them.
 */
using System;
using System.Globalization;
using System.Text;
using System.IO;


namespace CylaTro.Util
{
    public class LogWriter : IDisposable
    {
        protected string logFile;
        protected bool append;
        private Encoding encoding = Encoding.UTF8;
        public Encoding Encoding { protected get { return encoding; } set { encoding = value; } }
        private string separator = "\t";
        public string Separator { protected get { return separator; } set { separator = value; } }

        /// <summary>
        /// ログ出力を行うオブジェクトを初期化する。
        /// </summary>
        /// <param name="logFile">ログファイルパス</param>
        /// <param name="append">ログに追記するかどうか</param>
        public LogWriter(string logFile, bool append)
        {
            this.logFile = logFile;
            this.append = append;
        }

        /// <summary>
        /// 現在の日時を文字列で取得する。
        /// </summary>
        public string GetDataTime()
        {
            // Fixing en-US keeps the day name in English, for example "Mon". It also keeps the "/"
            // and ":" separators, which a custom format otherwise replaces with the current
            // culture's date and time separators.
            return DateTime.Now.ToString("yyyy/MM/dd(ddd) HH:mm:ss:fff", CultureInfo.CreateSpecificCulture("en-US"));
        }

        /// <summary>
        /// ファイルに指定したログを書き込む。
        /// </summary>
        /// <param name="log">書き込むログ</param>
        public void Write(string log)
        {
            // With append false each call truncates the file, so a sequence of Write calls leaves
            // only the last line.
            using (StreamWriter sw = new StreamWriter(logFile, append, encoding))
            {
                StringBuilder sb = new StringBuilder();
                string time = GetDataTime();
                sb.Append(time);
                sb.Append(separator);
                sb.Append(log);
                sw.WriteLine(sb.ToString());
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// ファイルに指定した数だけ改行を出力する。
        /// </summary>
        /// <param name="count">改行を出力する数</param>
        public void WriteNewLine(int count)
        {
            using (StreamWriter sw = new StreamWriter(logFile, append, encoding))
            {
                // A count of zero or less writes nothing, but the file is still opened, and
                // created or truncated as append dictates.
                for (int i = 0; i < count; i++)
                {
                    sw.WriteLine("");
                }
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// Only clears fields; any Write after this fails because the path is null.
        /// </summary>
        public void Dispose()
        {
            logFile = null;
            encoding = null;
            separator = null;
        }
    }
}
