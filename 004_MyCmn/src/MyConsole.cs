/*
 * Writes coloured console text and can pause to read a line of input.
 */
using System;

namespace MyCmn
{
    /// <summary>
    /// 带颜色的控制台输出
    /// </summary>
    public static class MyConsole
    {
        public static void Write(string Msg, ConsoleColor Color)
        {
            var old = Console.ForegroundColor;
            Console.ForegroundColor = Color;
            Console.Write(Msg);
            // Restoring the previous colour keeps later output unaffected.
            Console.ForegroundColor = old;
        }

        public static void WriteLine(string Msg, ConsoleColor Color)
        {
            Write(Msg, Color);
            Console.WriteLine();
        }

        /// <summary>
        /// 显示信息, 等待输入, 返回输入的行.
        /// </summary>
        public static string Debugger(string Msg)
        {
            WriteLine(Msg, ConsoleColor.Red);
            // Blocks until a line is entered, and returns null once input has ended.
            return Console.ReadLine();
        }
    }
}
