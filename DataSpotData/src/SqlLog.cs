/*
 * Appends timestamped lines to SqlLog.txt under ApplicationPath, opening and closing the file on
 * every call. Clear empties the file by opening a non-appending writer and closing it at once.
 * ApplicationPath defaults to the current directory and is read on each write.
 */
using System;
using DataSpot.Data.Entities;

namespace DataSpot.Data
{
    public class SqlLog
    {
        private static string _applicationPath = ".";
        
        public static string ApplicationPath
        {
            get { return _applicationPath; }
            set { _applicationPath = value; }
        }

        private static string LogFilePath
        {
            get { return System.IO.Path.Combine(ApplicationPath, "SqlLog.txt"); }
        }

        public static void Clear()
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(LogFilePath);
            sw.Close();
        }
        
        public static void Debug(string message)
        {
            Log(message);
        }
        
        private static void Log(string message)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(LogFilePath, true);
            // Each line reads "[time] message", with the local time in the current culture's
            // format.
            sw.WriteLine("[" + DateTime.Now.ToString() + "] " + message);
            sw.Close();
        }
    }
}
