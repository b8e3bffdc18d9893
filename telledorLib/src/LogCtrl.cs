using System;

namespace telledorLib {
    public enum LogLevel { Trace, Info, Warn, Error, Fatal }

    public static class LogCtrl {
        /// <summary>
        /// One line on standard output with the time and the level.
        /// </summary>
        public static void OutputLog(LogLevel level, string msg) {
            Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " [" + level.ToString() + "] " + msg);
        }
    }
}
