/*
 * Checks the text that LogWriter and ExceptionLogWriter write into a temporary file: a time stamp,
 * then fields joined by the separator, ending in one line break. ExceptionLogWriter lines are
 * tab-separated as time, level name, message code and message, followed by the stack trace of any
 * exception they carry.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using CylaTro.Exception;
using CylaTro.Util;
using Xunit;

namespace KM_Calendario.Tests
{
    public class LogWriterTests : IDisposable
    {
        /// <summary>
        /// Matches the time stamp that starts each line, for example 2023/01/10(Tue) 09:05:07:123:
        /// the date, a three-letter English day name in brackets, then the time with milliseconds
        /// after a colon.
        /// </summary>
        private const string Time = @"\d{4}/\d{2}/\d{2}\([A-Z][a-z]{2}\) \d{2}:\d{2}:\d{2}:\d{3}";
        /// <summary>
        /// GetTempFileName creates an empty file for each test instance, and Dispose deletes it.
        /// </summary>
        private readonly string logFile = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(logFile);
        }

        [Fact]
        public void WritesTheTimeTheSeparatorAndTheText()
        {
            LogWriter writer = new LogWriter(logFile, false);
            writer.Separator = "|";
            writer.Write("started");

            // The ^ and $ anchors require the file to hold exactly this one line.
            Assert.Matches("^" + Time + @"\|started\r?\n$", File.ReadAllText(logFile));
        }

        [Theory]
        [InlineData(ExceptionInformation.INFORMATION, "INFORMATION")]
        [InlineData(ExceptionInformation.WORNING, "WORNING")]
        [InlineData(ExceptionInformation.ERROR, "ERROR")]
        [InlineData(3, "3")]
        public void ExceptionLineNamesTheLevel(int errorLevel, string levelName)
        {
            ExceptionInformation information = new ExceptionInformation(errorLevel, "Code_001", "message");
            new ExceptionLogWriter(information, logFile, false).Write();

            Assert.Matches("^" + Time + "\t" + levelName + "\tCode_001\tmessage\r?\n$", File.ReadAllText(logFile));
        }

        [Fact]
        public void ExceptionLineHoldsTheTraceOfTheBaseException()
        {
            System.Exception thrown = null;
            try
            {
                // The parse really throws, so the caught exception carries a real stack trace to
                // look for in the log.
                int.Parse("x");
            }
            catch (FormatException e)
            {
                thrown = e;
            }
            ExceptionInformation information = new ExceptionInformation(ExceptionInformation.ERROR, "Code_002", "message", thrown);
            new ExceptionLogWriter(information, logFile, false).Write();

            string log = File.ReadAllText(logFile);
            Assert.Matches("^" + Time + "\tERROR\tCode_002\tmessage\t", log);
            Assert.Contains(thrown.StackTrace, log);
        }
    }
}
