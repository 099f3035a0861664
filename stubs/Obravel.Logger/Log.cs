// Working replacement for the maker's missing Obravel.Logger library: levels, the ILog sink and the static Log front.
using System;

namespace Obravel.Logger
{
    public enum LogLevel
    {
        None,
        Error,
        Warning,
        Information,
        Debug,
        Delivered
    }

    public interface ILog
    {
        LogLevel Level { get; }
        void LogDebug(string text);
        void Log(string text);
        void LogWarning(string text);
        void LogError(string text);
    }

    public static class LogExtensions
    {
        // None logs everything; otherwise a message logs when its level is not above the sink's level.
        public static bool ShouldLog(this ILog log, LogLevel level)
        {
            return log != null && (log.Level == LogLevel.None || level <= log.Level);
        }

        public static void e(this ILog log, string format, params object[] args) { if (log.ShouldLog(LogLevel.Error)) log.LogError(Format(format, args)); }
        public static void w(this ILog log, string format, params object[] args) { if (log.ShouldLog(LogLevel.Warning)) log.LogWarning(Format(format, args)); }
        public static void i(this ILog log, string format, params object[] args) { if (log.ShouldLog(LogLevel.Information)) log.Log(Format(format, args)); }
        public static void d(this ILog log, string format, params object[] args) { if (log.ShouldLog(LogLevel.Debug)) log.LogDebug(Format(format, args)); }

        internal static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0) return format;
            try { return string.Format(format, args); } catch (FormatException) { return format + " " + string.Join(", ", args); }
        }
    }

    public static class Log
    {
        private class ConsoleLog : ILog
        {
            public LogLevel Level { get { return LogLevel.None; } }
            public void LogDebug(string text) { Console.WriteLine(text); }
            public void Log(string text) { Console.WriteLine(text); }
            public void LogWarning(string text) { Console.WriteLine("Warning: " + text); }
            public void LogError(string text) { Console.Error.WriteLine("Error: " + text); }
        }

        public static ILog Logger { get; set; } = new ConsoleLog();

        public static void e(string format, params object[] args) { Logger.e(format, args); }
        public static void w(string format, params object[] args) { Logger.w(format, args); }
        public static void w(object message) { Logger.w(Convert.ToString(message)); }
        public static void i(string format, params object[] args) { Logger.i(format, args); }
        public static void i(object message) { Logger.i(Convert.ToString(message)); }
        public static void d(string format, params object[] args) { Logger.d(format, args); }
    }
}
