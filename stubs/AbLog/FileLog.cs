// Stand-in for the outside logging library AbLog: a plain logger that appends its lines to one file.
using System;
using System.IO;
using AbLog.Commons.Interfaces;

namespace AbLog
{
    public class FileLog : IAbLog
    {
        private readonly object _lock = new object();

        public FileLog(string filePath)
        {
            FilePath = filePath;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
        }

        public string FilePath { get; }

        public void Debug(string message, Exception exception = null) => Write("DEBUG", message, exception);
        public void Info(string message, Exception exception = null) => Write("INFO", message, exception);
        public void Warn(string message, Exception exception = null) => Write("WARN", message, exception);
        public void Error(string message, Exception exception = null) => Write("ERROR", message, exception);
        public void Fatal(string message, Exception exception = null) => Write("FATAL", message, exception);

        private void Write(string level, string message, Exception exception)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}";
            if (exception != null)
                line += Environment.NewLine + exception;

            lock (_lock)
                File.AppendAllText(FilePath, line + Environment.NewLine);
        }
    }
}
