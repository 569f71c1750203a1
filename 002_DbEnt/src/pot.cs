/*
 * Declares two attributes for marking members. ButtonAttribute carries display data: a name, a
 * sort order, a remark title and a tooltip. GroupAttribute tags a member with an integer group
 * number. GetEnumsFromGroup scans an enum's fields by reflection and returns the members whose
 * GroupAttribute number equals the integer value of the given group enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyOql;
using System.Reflection;
using MyCmn;

namespace DbEnt
{
    #region 按钮属性
    public class ButtonAttribute : Attribute
    {

        public string ButtonName { get; set; }

        public int Order { get; set; }

        public string RemarkTitle { get; set; }

        public string ToolTip { get; set; }

        public ButtonAttribute(string ButtonName, int Order = 0, string RemarkTitle="", string ToolTip="")
        {
            this.ButtonName = ButtonName;
            this.Order = Order;
            this.RemarkTitle = RemarkTitle;
            this.ToolTip = ToolTip;
        }
    }
    #endregion

    #region 分组属性
    public class GroupAttribute : Attribute
    {
        /// <summary>
        /// Only the integer value is stored, so groups from different enum types that share a
        /// number count as the same group.
        /// </summary>
        public GroupAttribute(Enum GroupEnum)
        {
            GroupName = GroupEnum.AsInt();
        }

        public GroupAttribute(int GroupName)
        {
            this.GroupName = GroupName;
        }

        public int GroupName { get; set; }

        /// <summary>
        /// 获取指定枚举分组
        /// </summary>
        /// <typeparam name="T">要获取的枚举类型</typeparam>
        /// <param name="GroupEnum">要获取的枚举分组Key</param>
        /// <returns></returns>
        public static T[] GetEnumsFromGroup<T>(Enum GroupEnum) where T : IComparable, IFormattable, IConvertible
        {
            var list = new List<T>();
            Type type = typeof(T);
            int groupValue = GroupEnum.AsInt();

            // GetFields also returns the enum's value__ backing field, which carries no
            // GroupAttribute and so is never matched. Members are returned in the order GetFields
            // gives them, and an array with no elements comes back when nothing matches.
            var enumFields = type.GetFields();

            foreach (FieldInfo enumField in enumFields)
            {
                object[] groupAtts = enumField.GetCustomAttributes(false);

                // A field is added once even if it carries several matching GroupAttributes. For
                // example, with A marked [Group(2)] and B marked [Group(3)], a group enum whose
                // value is 2 returns only A.
                if (groupAtts.Any(o => o is GroupAttribute && (o as GroupAttribute).GroupName == groupValue))
                {
                    // The member is parsed back by its field name, so T must be the enum type
                    // whose fields were scanned.
                    list.Add((T)Enum.Parse(type, enumField.Name));
                }
            }

            return list.ToArray();
        }

    } 
    #endregion
}
