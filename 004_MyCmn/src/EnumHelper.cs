/*
 * Converts between enums, names and ints, and splits flag values into their defined members; the
 * generic overloads route through the Type-based ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyCmn
{
    public static class EnumHelper
    {
        /// <summary>
        /// 从名称(不区分大小写)或数值转为枚举, 不能转换时返回默认值.
        /// </summary>
        public static T ToEnum<T>(this object Value)
        {
            var type = typeof(T);
            if (Value == null) return default(T);
            var name = Value as string;
            if (name != null)
            {
                foreach (var item in Enum.GetNames(type))
                {
                    if (item.Is(name.Trim())) return (T)Enum.Parse(type, item);
                }
                if (!MyString.IsNumber(name)) return default(T);
            }
            return (T)Enum.ToObject(type, Value.AsInt());
        }

        /// <summary>
        /// 名称对应的枚举值
        /// </summary>
        public static int ToEnum(string Name, Type EnumType)
        {
            // An unknown name makes Enum.Parse throw.
            return Convert.ToInt32(Enum.Parse(EnumType, Name, true));
        }

        /// <summary>
        /// 位标志 Flags 包含 Flag
        /// </summary>
        public static bool Contains(this Enum Flags, Enum Flag)
        {
            // A zero Flag is always contained. Example: Read|Update (9) & Update (8) = 8, so the
            // result is true.
            var flag = Convert.ToInt64(Flag);
            return (Convert.ToInt64(Flags) & flag) == flag;
        }

        /// <summary>
        /// 位标志值包含的各个定义的值; 不是位标志的枚举只有这个值本身
        /// </summary>
        public static IEnumerable<int> GetEnumList(Type EnumType, int Flags)
        {
            // Example with MyOqlActionEnum and Flags 9: None is skipped for being zero, All fails
            // because 9&127 is not 127, and Read and Update remain. Flags 0 yields only None.
            if (!EnumType.IsDefined(typeof(FlagsAttribute), false))
                return Enum.IsDefined(EnumType, Enum.ToObject(EnumType, Flags)) ? new[] { Flags } : new int[0];
            return Enum.GetValues(EnumType).Cast<object>().Select(o => Convert.ToInt32(o))
                .Where(o => o == Flags || (o != 0 && (Flags & o) == o)).Distinct();
        }

        public static IEnumerable<T> GetEnumList<T>(this T Flags)
        {
            return GetEnumList(typeof(T), Convert.ToInt32(Flags)).Select(o => (T)Enum.ToObject(typeof(T), o));
        }

        /// <summary>
        /// 所有定义的值
        /// </summary>
        public static IEnumerable<int> GetEnumAllList(Type EnumType)
        {
            // Distinct collapses aliases, so InfoTypeEnum yields 1 and 2 once each.
            return Enum.GetValues(EnumType).Cast<object>().Select(o => Convert.ToInt32(o)).Distinct();
        }
    }
}
