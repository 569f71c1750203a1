/*
 * Defines a business exception and guard helpers that throw it when a condition holds.
 */
using System;

namespace MyCmn
{
    /// <summary>
    /// 业务异常
    /// </summary>
    [Serializable]
    public class GodError : Exception
    {
        public GodError(string Message) : base(Message) { }

        /// <summary>
        /// 详细信息
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// 条件成立时抛出异常
        /// </summary>
        public static void Check(bool Condition, string Message)
        {
            if (Condition) throw new GodError(Message);
        }

        /// <summary>
        /// The message delegate runs only when throwing, so costly text is built only on failure.
        /// </summary>
        public static void Check(bool Condition, Func<string> Message)
        {
            if (Condition) throw new GodError(Message());
        }
    }
}
