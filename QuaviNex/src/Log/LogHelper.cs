using System;
using System.IO;

namespace QuaviNex.Log
{
    /// <summary>
    /// Appends log lines (time, level, type, text) to Log.txt in the program's folder.
    /// Safe to call from any thread; a failing write is dropped.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object writeLock = new object();

        public static void WriteDebugLog(Type type, string message)
        {
            Write("DEBUG", type, message);
        }

        public static void WriteInfoLog(Type type, string message)
        {
            Write("INFO", type, message);
        }

        private static void Write(string level, Type type, string message)
        {
            try
            {
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + level + " " + (type == null ? "" : type.Name) + " " + message + Environment.NewLine;
                lock (writeLock)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log.txt"), line);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
