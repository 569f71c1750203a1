/*
 * Keeps one MyRunTimeScope per thread in a ThreadStatic field and tests its Config flags.
 */
using System;

namespace MyCmn
{
    /// <summary>
    /// 运行时期: 当前线程的运行时期作用域
    /// </summary>
    public static class AppRuntime
    {
        [ThreadStatic]
        static MyRunTimeScope _CurrentScope;

        /// <summary>
        /// 当前线程最内层的作用域
        /// </summary>
        public static MyRunTimeScope CurrentScope
        {
            get { return _CurrentScope; }
            set { _CurrentScope = value; }
        }

        /// <summary>
        /// 当前作用域是否启用了 Config
        /// </summary>
        public static bool ContainsMyRuntimeScope(MyRuntimeEnum Config)
        {
            // True only when a scope exists and every bit of Config is set in it: a scope with A|B
            // gives true for A and false for A|C.
            return CurrentScope != null && (CurrentScope.Config & Config) == Config;
        }
    }
}
