/*
 * Wraps a DateTime so its text form follows one format that the application chooses.
 */
using System;

namespace MyCmn
{
    /// <summary>
    /// 日期, ToString 按 RenderFormat 显示.
    /// </summary>
    [Serializable]
    public struct MyDate
    {
        public DateTime Value { get; private set; }

        public MyDate(DateTime Value) : this() { this.Value = Value; }

        public MyDate(string Value) : this(Value.AsDateTime()) { }

        /// <summary>
        /// Equals default(MyDate), whose Value is also DateTime.MinValue.
        /// </summary>
        public static MyDate MinValue { get { return new MyDate(DateTime.MinValue); } }

        /// <summary>
        /// 显示格式, 由应用程序设置.
        /// </summary>
        public static Func<DateTime, string> RenderFormat { get; set; }

        public static implicit operator DateTime(MyDate Date) { return Date.Value; }

        public override string ToString()
        {
            // The format is static and shared by every MyDate. While it is unset,
            // DateTime.ToString uses the current culture.
            return RenderFormat != null ? RenderFormat(Value) : Value.ToString();
        }
    }
}
