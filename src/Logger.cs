/*
 * Writes timestamped, thread-tagged log lines at five levels, filtered by the static LogLevel
 * threshold. Each public method adds a padded level tag and passes the text to AppendLogLine.
 * Under a shared lock, AppendLogLine sends the line to the debugger output when LogToConsole is
 * set, or otherwise appends it as UTF-8 to LogFile.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Text;
using System.Threading;

namespace BradaVex
{
    public class Logger
    {
        public static string LogFile = "D:\\BMS_log.txt";
        /// <summary>
        /// A message is written when its level constant is at or below this value, so the default 4
        /// passes every level except Debug.
        /// </summary>
        public static int LogLevel = 4;
        public const int LOG_LEVEL_DEBUG = 5;
        public const int LOG_LEVEL_VERB = 4;
        public const int LOG_LEVEL_INFO = 3;
        public const int LOG_LEVEL_WARN = 2;
        public const int LOG_LEVEL_ERROR = 1;

        public static object SynObj = new object();
        /// <summary>
        /// True by default, so nothing reaches LogFile until this is cleared.
        /// </summary>
        public static bool LogToConsole = true;

        private static void AppendLogLine(string msg)
        {
            lock (SynObj) // 单个应用程序的日志写入函数加锁
            {
                string line = DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]");
                line += "[TID=" + Thread.CurrentThread.ManagedThreadId.ToString() + "]";
                line += msg;
                if (LogToConsole)
                {
                    // 输出到visual studio的调试窗口
                    System.Diagnostics.Debug.WriteLine(line);
                }
                else
                {
                    // The file is opened and closed for each line. FileMode.Append creates it if
                    // absent, and the share flags let other processes read or delete it while it
                    // is open.
                    using (Stream fs = File.Open(LogFile, FileMode.Append, FileAccess.Write, FileShare.Read | FileShare.Delete))
                    {
                        Byte[] data = System.Text.Encoding.UTF8.GetBytes(line + Environment.NewLine);
                        fs.Write(data, 0, data.Length);
                        fs.Flush();
                    }
                }
            }
        }

        public static void LogDebug(string msg)
        {
            if (LogLevel >= LOG_LEVEL_DEBUG)
                AppendLogLine("[Debug] " + msg);
        }
        public static void LogVerb(string msg)
        {
            if (LogLevel >= LOG_LEVEL_VERB)
                AppendLogLine("[Verb ] " + msg);
        }
        public static void LogInfo(string msg)
        {
            if (LogLevel >= LOG_LEVEL_INFO)
                AppendLogLine("[Info ] " + msg);
        }
        public static void LogWarn(string msg)
        {
            if (LogLevel >= LOG_LEVEL_WARN)
                AppendLogLine("[Warn ] " + msg);
        }
        public static void LogError(string msg)
        {
            if (LogLevel >= LOG_LEVEL_ERROR)
                AppendLogLine("[Error] " + msg);
        }
    }
}
