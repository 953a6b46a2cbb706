/*
 * Debug, Error and Exception each hand a level to Write. Write rebuilds the folder path on every
 * call, creates the folder on first use and appends one line to the day's file under a single
 * lock. Because of the lock, threads writing at once neither interleave lines nor collide when
 * opening the file.
 */
using System;
using System.IO;

namespace LogUtility
{
    /// <summary>
    /// Program log: one file a day, log\yyyy-MM-dd.log in the per-user folder
    /// (%LOCALAPPDATA%\PRODUCT_NAME, as GlobalLocalData.LogLocation), one line a message.
    /// </summary>
    public static class Logger
    {
        private static readonly object m_lock = new object();

        public static void Debug(string message)
        {
            Write(LogLevel.DEBUG, message);
        }

        public static void Error(string message)
        {
            Write(LogLevel.ERROR, message);
        }

        public static void Exception(string message)
        {
            Write(LogLevel.EXCEPTION, message);
        }

        private static void Write(LogLevel level, string message)
        {
            // Only IOException is swallowed; other failures, such as a denied folder, reach the
            // caller.
            try
            {
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    + "\\" + SelraRix.BVSDKAdapter.PRODUCT_NAME + "\\log";
                // The time is read once, so the file name and the line's time come from the same
                // instant, even at midnight.
                DateTime now = DateTime.Now;
                lock (m_lock)
                {
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    File.AppendAllText(dir + "\\" + now.ToString("yyyy-MM-dd") + ".log",
                        now.ToString("HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
