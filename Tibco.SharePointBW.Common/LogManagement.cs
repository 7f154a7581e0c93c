/*
 * Appends timestamped lines to a daily log file under Program Files\SharePointBWPlugin\log,
 * filtered by a level stored in an INI file in the same folder. WriteLine rereads that INI on
 * every call, so a changed level applies at once. If the folder or INI is missing, ReadLogLevel
 * and CreateDirectory create them, with level INFO and Modify rights for Everyone. A process-local
 * mutex serializes the file writes. WriteFile is a separate helper that overwrites any file with a
 * byte array.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;

namespace Tibco.SharePointBW.Common
{
    public class LogManagement
    {
        public static string m_Path = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\SharePointBWPlugin\\log";
        public static string m_FilePreName = "tibcoSharePointBWSolutionLog";

        public static string m_debug_level_ini = "tibcoLogLevel.ini";
        private static string m_ini_name = "Tibco.SharePoint2010.Log.Config";
        private static string m_ini_key = "LogLevel";

        /// <summary>
        /// Unnamed, so it only orders threads in this process; another process holding the file
        /// makes the FileShare.None open fail, and WriteLine then returns false.
        /// </summary>
        private static Mutex m_WriteMutex = new Mutex();

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// If the key is missing, GetPrivateProfileString returns the default text "Read Debug
        /// level error". That text parses as no level, so WriteLine falls back to INFO. Values are
        /// cut to the 255-character buffer.
        /// </summary>
        private static string ReadLogLevel(string directoryName, string fileName)
        {
            CreateDirectory(directoryName, fileName);
            StringBuilder loglevelstring = new StringBuilder(255);
            string logFullPath = new StringBuilder(directoryName).Append("\\").Append(fileName).ToString();
            GetPrivateProfileString(m_ini_name, m_ini_key, "Read Debug level error", loglevelstring, 255, logFullPath);
            return loglevelstring.ToString();
        }

        private static void CreateDirectory(string directoryName, string fileName)
        {
            try
            {
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            string logFullPath = new StringBuilder(directoryName).Append("\\").Append(fileName).ToString();
            // Only on first use: the INI is created with LogLevel=INFO, then opened to Everyone so
            // other accounts can edit the level.
            if (!File.Exists(logFullPath))
            {
                WritePrivateProfileString(m_ini_name, m_ini_key, LogLevel.INFO.ToString(), logFullPath);
                FileAccessRulesHelper.AddWriteRightsToEveryoneUseSID(logFullPath);
            }
        }

        public static bool WriteLine(string dataText, LogLevel loglevel, string appName)
        {
            /* *
             * Do what,Error which dll,in which app
             */
            string logfilelevel = ReadLogLevel(m_Path, m_debug_level_ini);
            LogLevel cfglogLevel;
            // The parse ignores case, so "warning" works, and Enum.TryParse also accepts numbers,
            // so "2" means WARNING.
            if (!Enum.TryParse(logfilelevel, true, out cfglogLevel))
            {
                //the level can't be read: INFO, the level that the INI file is made with
                cfglogLevel = LogLevel.INFO;
            }

            // Levels compare by declaration order; with WARNING configured, DEBUG and INFO calls
            // return false without touching the file.
            if (loglevel < cfglogLevel)
            {
                return false;
            }

            FileStream fs = null;
            StreamWriter sw = null;
            bool ret = true;

            // Acquired before the try, so the finally block's ReleaseMutex always pairs with it.
            m_WriteMutex.WaitOne();

            try
            {
                string fullPath = m_Path;
                if (!Directory.Exists(fullPath))
                {
                    Directory.CreateDirectory(fullPath);
                }

                // The ".yyyyMMdd" suffix uses local time, starting a new file each day.
                fullPath = m_Path + "/" + m_FilePreName + DateTime.Now.ToString(".yyyyMMdd") + ".log";

                if (!File.Exists(fullPath))
                {
                    // File.Create returns an open stream, so it is closed at once; otherwise the
                    // FileStream below could not open the file.
                    File.Create(fullPath).Close();

                    FileAccessRulesHelper.AddWriteRightsToEveryoneUseSID(fullPath);
                }

                fs = new FileStream(fullPath, FileMode.Append, FileAccess.Write, FileShare.None);
                fs.Seek(0, SeekOrigin.End);
                sw = new StreamWriter(fs, Encoding.UTF8);

                // Each entry reads "time [LEVEL] appName: text" and ends with "\r\n". WriteLine
                // adds another line break, so a blank line follows every entry.
                string outputs = string.Format("{0} [{1}] {2}: {3} \r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), loglevel, appName.ToString(), dataText);

                sw.WriteLine(outputs);

                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            catch (Exception)
            {
                // I/O errors in the write become a false return instead of an exception.
                ret = false;
            }
            finally
            {
                // After a successful write the streams are already null. After a failure they are
                // closed here, and errors from closing are ignored so the mutex is still released.
                try
                {
                    if (sw != null)
                    {
                        sw.Close();
                        sw = null;
                    }

                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
                catch { };

                m_WriteMutex.ReleaseMutex();
            }
            return ret;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. Any failure, including null data, returns
        /// false.
        /// </summary>
        public static bool WriteFile(string filename, byte[] dataText)
        {
            try
            {
                FileInfo f = new FileInfo(filename);
                FileStream fs = f.Open(FileMode.Create, FileAccess.Write);
                fs.Write(dataText, 0, dataText.Length);
                fs.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Declaration order sets severity, DEBUG lowest and ERROR highest, which the filter in
    /// WriteLine depends on.
    /// </summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR
    };
}
