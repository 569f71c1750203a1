using System;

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
    }
}
