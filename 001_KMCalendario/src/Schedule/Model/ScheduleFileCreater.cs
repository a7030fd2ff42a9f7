/*
 * Works out where the schedule file lives and creates the folder and an empty file there. The
 * constructor builds the folder path under the local application data VirtualStore folder, using
 * the executable's path. GetPath appends the file name from the SCHEDULE_FILE setting to that
 * folder. Create makes the folder and then the file. A failure in any step is rethrown as a
 * CylaTro ExceptionInformation at level WORNING, with a code ending in 001, 002 or 003 depending
 * on the step.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using CylaTro.Exception;

namespace KM_Calendario.Schedule.Model
{
    class ScheduleFileCreater
    {
        private string scheduleFileFolder;
        private string scheduleFileName= Settings1.Default.SCHEDULE_FILE;

        internal ScheduleFileCreater()
        {
            CreateFolderPath();
        }

        internal string GetPath()
        {
            return scheduleFileFolder + scheduleFileName;
        }

        private void CreateFolderPath()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                StringBuilder fileFolderPath = new StringBuilder(path);
                fileFolderPath.Append("\\VirtualStore");

                string executablePath = System.Windows.Forms.Application.ExecutablePath;

                string[] pathParts = executablePath.Split(new char[] { '\\' });
                // pathParts[1] is the first folder below the drive. For an executable at
                // C:\Program Files\App\x.exe it is "Program Files". A path with no backslash makes
                // this index throw, and the exception is rethrown by the catch below.
                string programFolder = pathParts[1];

                fileFolderPath.Append("\\");
                fileFolderPath.Append(programFolder);
                fileFolderPath.Append("\\");
                fileFolderPath.Append("RalviVan");
                fileFolderPath.Append("\\");
                fileFolderPath.Append("KM_Calendario");
                fileFolderPath.Append("\\");
                // The folder path ends with a backslash, so GetPath can append the file name
                // directly.
                scheduleFileFolder = fileFolderPath.ToString();
            }
            catch (Exception e)
            {
                CylaTro.Exception.ExceptionInformation ex
                    = new CylaTro.Exception.ExceptionInformation(ExceptionInformation.WORNING, "ScheduleFileCreater_001", e.Message);
                throw ex;
            }
        }
        internal void CreateFolder()
        {
            // フォルダ作成
            try
            {
                // CreateDirectory also creates any missing parent folders and does nothing if the
                // folder already exists, so it can run before every file creation.
                Directory.CreateDirectory(scheduleFileFolder);
            }
            catch (Exception e)
            {
                CylaTro.Exception.ExceptionInformation ex
                    = new CylaTro.Exception.ExceptionInformation(ExceptionInformation.WORNING, "ScheduleFileCreater_002", e.Message);
                throw ex;
            }
        }

        internal void CreateFile()
        {
            // ファイル作成
            try
            {
                // File.Create truncates an existing file to zero length, so Create should run only
                // when the file is missing, which ScheduleGetter checks first. Closing the stream
                // releases the handle so the file can be opened for reading straight away.
                FileStream fileStream = File.Create(scheduleFileFolder + scheduleFileName);
                fileStream.Close();
            }
            catch (Exception e)
            {
                CylaTro.Exception.ExceptionInformation ex
                    = new CylaTro.Exception.ExceptionInformation(ExceptionInformation.WORNING, "ScheduleFileCreater_003", e.Message);
                throw ex;
            }
        }

        internal void Create()
        {
            CreateFolder();
            CreateFile();
        }
    }
}
