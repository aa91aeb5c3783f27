/*
 * Writes log lines for the driver tools. Each level method formats the time to the millisecond,
 * the level, the caller's method name, the line number and the message into one line. That line is
 * appended to LogFile under a single lock. An IOException on write drops the line silently.
 */
using System;
using System.IO;

namespace IXVEVO.Driver.Tools.Logger
{
    /// <summary>
    /// The tools' log: one line per call, appended to a file (default PrintManagement.log in the temp folder).
    /// </summary>
    public static class logger
    {
        private static readonly object sync = new object();

        public static string LogFile { get; private set; } = Path.Combine(Path.GetTempPath(), "PrintManagement.log");

        /// <summary>Points the log at a path; the installer passes one without an extension.</summary>
        public static void configureLogFileName(string path)
        {
            // The ".log" ending is added only when the path has no extension, so "setup" becomes
            // "setup.log" and "setup.txt" is kept.
            LogFile = Path.HasExtension(path) ? path : path + ".log";
        }

        public static void Info(string message, string methodName = "", int lineNumber = 0) => Write("INFO", message, methodName, lineNumber);

        public static void Warn(string message, string methodName = "", int lineNumber = 0) => Write("WARN", message, methodName, lineNumber);

        public static void Error(string message, string methodName = "", int lineNumber = 0) => Write("ERROR", message, methodName, lineNumber);

        public static void Fatal(string message, string methodName = "", int lineNumber = 0) => Write("FATAL", message, methodName, lineNumber);

        /// <summary>
        /// The exception is joined to the message through its ToString text, on the same single
        /// line.
        /// </summary>
        public static void Fatal(string message, Exception exception, string methodName = "", int lineNumber = 0) =>
            Write("FATAL", message + " " + exception, methodName, lineNumber);

        private static void Write(string level, string message, string methodName, int lineNumber)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}:{3}] {4}", DateTime.Now, level, methodName, lineNumber, message);
            try
            {
                // The lock lets only one thread of the process append at a time, so lines from
                // several threads do not interleave.
                lock (sync)
                {
                    // The folder is created on every write, so a log path in a missing folder
                    // still works; this call does nothing when the folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogFile)));
                    // Only IOException is caught; an error such as UnauthorizedAccessException
                    // still reaches the caller.
                    File.AppendAllText(LogFile, line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
