/*
 * Keeps one message redrawn in place on the console: each Write moves the cursor back over the
 * previous message, blanks it with spaces, returns again, and writes the new text in the given
 * color, remembering its width in Length.
 */
using System;
using System.Linq;
using System.Text;

namespace ExecApp
{
    public class BeginRepeatConsole 
    {
        int Length;

        public void Write(string msg, ConsoleColor color)
        {
            Console.CursorVisible = false;
            ReLocation();

            Console.Write(new string(' ',Length));

            ReLocation();

            // Width is the byte count in the system code page plus 3 per tab, treating a tab as
            // four columns.
            Length = System.Text.Encoding.Default.GetByteCount(msg)  
                + msg.Count(o => o == '\t') *3;

            var preColor = Console.ForegroundColor;
            Console.ForegroundColor = color;
            Console.Write(msg);
            Console.ForegroundColor = preColor;


            Console.CursorVisible = true;
        }

        private void ReLocation()
        {
            if (Length == 0) return;
            if (Length <= Console.CursorLeft)
            {
                Console.SetCursorPosition(Console.CursorLeft - Length, Console.CursorTop);
            }
            else
            {
                var len = Length - Console.CursorLeft;
                var lines = (len - 1) / Console.BufferWidth;
                var left = (len - 1) % Console.BufferWidth + 1;
                Console.SetCursorPosition(Console.BufferWidth - left, Console.CursorTop - lines - 1);
            }
        }
    }
}
