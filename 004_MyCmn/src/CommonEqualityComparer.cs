/*
 * Provides an equality comparer driven by a delegate, plus small marker and enum types.
 */
using System;
using System.Collections.Generic;

namespace MyCmn
{
    /// <summary>
    /// 用函数比较相等. GetHashCode 为常数, 使比较总是调用函数.
    /// </summary>
    public class CommonEqualityComparer<T> : IEqualityComparer<T>
    {
        private Func<T, T, bool> EqualFunc;

        public CommonEqualityComparer(Func<T, T, bool> EqualFunc) { this.EqualFunc = EqualFunc; }

        public bool Equals(T x, T y) { return EqualFunc(x, y); }

        /// <summary>
        /// Every object lands in the same hash bucket, so Distinct or a HashSet compares each item
        /// against all stored items.
        /// </summary>
        public int GetHashCode(T obj) { return 0; }
    }

    /// <summary>
    /// 不能转换为值类型的标记
    /// </summary>
    public interface ICantToValueType { }

    public enum CpuSizeEnum
    {
        Byte,
        KB,
        MB,
        GB,
        TB,
    }

    public enum InfoTypeEnum
    {
        Info = 1,
        Error = 2,
        /// <summary>
        /// The aliases share values, so parsing "Info" or "INFO" gives 1 either way.
        /// </summary>
        INFO = Info,
        ERROR = Error,
    }
}
