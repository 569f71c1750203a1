/*
 * A StreamWriter that echoes every string, object and line break to standard output before writing
 * it to its file, flushing after each call so the file keeps pace with the console.
 */
using MyCmn;
using System;
using System.Text;
using System.IO;

namespace ExecApp
{
    /// <summary>
    /// 同时输出到文件和控制台
    /// </summary>
    public class LogWriter : StreamWriter
    {
        public LogWriter(string fileName)
            : base(fileName) { }

        /// <summary>
        /// The standard output stream, opened once for all the echoes.
        /// </summary>
        readonly Stream StdOut = Console.OpenStandardOutput();

        public override Encoding Encoding
        {
            get
            {
                // Encoding.Default is the system code page; the Write methods use it to turn the
                // console copy into bytes.
                return Encoding.Default;
            }
        }

        public override void Write(string value)
        {
            var bytes = Encoding.GetBytes(value);
            // Writes raw bytes to the standard output stream, bypassing Console.Out, so
            // the echo never passes back through this writer even when it is installed as
            // Console.Out.
            StdOut.Write(bytes, 0, bytes.Length);
            base.Write(value);
            Flush();
        }

        public override void Write(object value)
        {
            // Both copies are converted with AsString; the file copy goes to the base Write(string),
            // since the base Write(object) would call back into the echoing Write(string).
            var bytes = Encoding.GetBytes(value.AsString());
            StdOut.Write(bytes, 0, bytes.Length);
            base.Write(value.AsString());
            Flush();
        }

        public override void WriteLine(string value)
        {
            var bytes = Encoding.GetBytes(value + Environment.NewLine);
            StdOut.Write(bytes, 0, bytes.Length);
            base.Write(value + Environment.NewLine);
            Flush();
        }

        public override void WriteLine(object value)
        {
            var bytes = Encoding.GetBytes(value.AsString() + Environment.NewLine);
            StdOut.Write(bytes, 0, bytes.Length);
            base.Write(value.AsString() + Environment.NewLine);
            Flush();
        }

        public override void WriteLine()
        {
            var bytes = Encoding.GetBytes(Environment.NewLine);
            StdOut.Write(bytes, 0, bytes.Length);
            base.WriteLine();
            Flush();
        } 
    }
}
