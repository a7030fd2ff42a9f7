/*
 * Exception type used across the program that carries a numeric severity and a message code
 * besides the message, plus a flag telling whether it wraps an inner exception. The dialog and the
 * log writer read these values to choose the title, the icon and the log label. They show the
 * innermost stack trace only when the flag is set.
 */
using System;

/// <summary>
/// 例外の基底クラス
/// </summary>
namespace CylaTro.Exception
{
    /// <summary>
    /// 例外の基底クラス
    /// </summary>
    public class ExceptionInformation : System.Exception
    {
        /// <summary>
        /// 情報レベルを表す値
        /// </summary>
        public const int INFORMATION = 0;
        /// <summary>
        /// Severity levels are plain ints with gaps (0, 5, 9); ErrorLevel is not checked against
        /// them, so any int can be stored.
        /// </summary>
        public const int WORNING = 5;
        public const int ERROR = 9;

        /// <summary>
        /// Labels written to the log for the three known levels; ExceptionLogWriter writes any
        /// other level as its number.
        /// </summary>
        public const string INFORMATION_STRING = "INFORMATION";
        public const string WORNING_STRING = "WORNING";
        public const string ERROR_STRING = "ERROR";

        //例外レベル
        private int errorLevel;
        public int ErrorLevel { get { return errorLevel; } }

        //メッセージコード
        private string messageCode = "";
        public string MessageCode { get { return messageCode; } }

        //セッター外部プロパティはありません
        private bool isExitBaseClass;
        public bool IsExitBaseClass { get { return isExitBaseClass; } }

        /// <summary>
        /// 例外情報を指定して例外を生成する
        /// </summary>
        /// <param name="errorLevel">エラーの深刻度</param>
        /// <param name="messageCode">メッセージコード</param>
        /// <param name="message">例外メッセージ</param>
        public ExceptionInformation(int errorLevel, string messageCode, string message) : base(message)
        {
            this.errorLevel = errorLevel;
            this.messageCode = messageCode;
        }

        /// <summary>
        /// 例外情報を指定して例外を生成する
        /// </summary>
        /// <param name="errorLevel">エラーの深刻度</param>
        /// <param name="messageCode">メッセージコード</param>
        /// <param name="message">例外メッセージ</param>
        /// <param name="exception">基底クラスとなる例外</param>
        public ExceptionInformation(int errorLevel, string messageCode, string message, System.Exception exception) : base(message, exception)
        {
            this.errorLevel = errorLevel;
            this.messageCode = messageCode;
            // Set only by this constructor, so only exceptions that wrap another one get a stack
            // trace logged and shown.
            this.isExitBaseClass = true;
        }
    }
}
