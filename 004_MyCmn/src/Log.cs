/*
 * Appends timestamped entries to one text file per category under a Log folder.
 */
using System;
using System.IO;

namespace MyCmn
{
    /// <summary>
    /// 日志, 每个类别一个文件: Log\类别.log
    /// </summary>
    public static class Log
    {
        private static object sync = new object();

        /// <summary>
        /// Example: To("Error","x","d") appends "yyyy-MM-dd HH:mm:ss\tx" and then "d" on its own
        /// line to Log\Error.log. A zero Value is left out.
        /// </summary>
        public static void To(string Type, string Msg, string Detail = "", string Stack = "", decimal Value = 0)
        {
            var text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + Msg;
            if (Detail.HasValue()) text += Environment.NewLine + Detail;
            if (Stack.HasValue()) text += Environment.NewLine + Stack;
            if (Value != 0) text += Environment.NewLine + Value;
            // The lock serialises writes within this process only. The Log folder is relative to
            // the current working directory.
            lock (sync)
            {
                Directory.CreateDirectory("Log");
                File.AppendAllText(Path.Combine("Log", Type + ".log"), text + Environment.NewLine);
            }
        }

        public static void LogTo(InfoTypeEnum Type, string Msg, string Detail = "", string Stack = "", decimal Value = 0)
        {
            To(Type.ToString(), Msg, Detail, Stack, Value);
        }
    }
}
