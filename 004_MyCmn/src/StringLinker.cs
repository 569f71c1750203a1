/*
 * Builds a string with the + operator, appending every piece into one StringBuilder.
 */
using System.Text;

namespace MyCmn
{
    /// <summary>
    /// 字符串连接器
    /// </summary>
    public class StringLinker
    {
        private StringBuilder sb = new StringBuilder();

        public StringLinker() { }

        public StringLinker(string Value) { sb.Append(Value); }

        /// <summary>
        /// Returns the same instance it appended to, so b = a + "x" also changes a.
        /// </summary>
        public static StringLinker operator +(StringLinker Linker, string Value)
        {
            Linker.sb.Append(Value);
            return Linker;
        }

        public static explicit operator string(StringLinker Linker)
        {
            // A null linker converts to null.
            return Linker == null ? null : Linker.ToString();
        }

        public override string ToString() { return sb.ToString(); }
    }
}
