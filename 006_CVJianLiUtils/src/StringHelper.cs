/*
 * Picks a marital-status or education keyword out of free text and flattens an object graph into
 * "#DREFIELD NAME=\"value\"" lines by reflection. The keyword methods return the first keyword
 * matched in their fixed test order, or "" if none matches.
 */
namespace CVJianLi.Utils
{
    using System.Collections;
    using System.Reflection;
    using System.Text;

    public class StringHelper
    {
        public static string GetMaritalStatus(string input)
        {
            // A null input throws here; there is no null check.
            if (input.Contains("未婚"))
            {
                return "未婚";
            }
            else if (input.Contains("已婚"))
            {
                return "已婚";
            }
            else if (input.Contains("离异"))
            {
                return "离异";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取学历
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string GetEducation(string input)
        {
            // Test order decides ties: for "本科/大专" the result is 大专, because 大专 is tested first.
            if (input.Contains("大专"))
            {
                return "大专";
            }
            else if (input.Contains("本科"))
            {
                return "本科";
            }
            else if (input.Contains("硕士"))
            {
                return "硕士";
            }
            else if (input.Contains("博士"))
            {
                return "博士";
            }
            else if (input.Contains("EMBA"))
            {
                return "EMBA";
            }
            else if (input.Contains("MBA"))
            {
                // "MBA" is tested after "EMBA" because "EMBA" contains "MBA"; in the other order,
                // EMBA input would come back as MBA.
                return "MBA";
            }
            else if (input.Contains("中专"))
            {
                return "中专";
            }
            else if (input.Contains("中技"))
            {
                return "中技";
            }
            else if (input.Contains("高中"))
            {
                return "高中";
            }
            else if (input.Contains("初中"))
            {
                return "初中";
            }
            else if (input.Contains("其他"))
            {
                return "其他";
            }
            else
            {
                return "";
            }
        }

        #region 企业搜简历
        //反射，循环
        public static string GetIDXString<T>(T objInfo)
        {
            StringBuilder sb = new StringBuilder();

            getInfoPropertys(objInfo, sb);

            return sb.ToString();
        }

        private static void getInfoPropertys<T>(T objInfo, StringBuilder strB)
        {
            // Nulls and strings end the recursion, so a string passed at the top level yields an
            // empty result.
            if (objInfo == null || objInfo is string) return;

            var type = objInfo.GetType();
            var properties = type.GetProperties();

            // Arrays and generic collections are walked item by item; a generic type that is not
            // an ICollection adds nothing, since its properties are never read.
            if (type.IsGenericType || type.IsArray)
            {
                if (objInfo is ICollection objs)
                {
                    foreach (var item in objs)
                    {
                        getInfoPropertys(item, strB);
                    }
                }
            }
            else
            {
                foreach (var item in properties)
                {
                    var propertyName = item.Name;

                    var propertyValue = item.GetValue(objInfo, null);

                    // Value types and strings become output lines; any other property type is
                    // recursed into.
                    if (item.PropertyType.IsValueType || item.PropertyType.Name.StartsWith("String"))
                    {
                        // NoIDX only has an effect on these scalar properties; a marked complex
                        // property is still recursed into.
                        var ignoreAttr = item.GetCustomAttribute<NoIDXAttribute>(); //忽略不需要进去的元素

                        if (ignoreAttr != null)
                        {
                            continue;
                        }

                        string val = propertyValue == null ? "" : propertyValue.ToString();

                        // Example: property Name holding ab\r\n"c" gives: #DREFIELD NAME="ab
                        // \"c\"" (line breaks become one space, quotes are backslash-escaped).
                        strB.AppendFormat("#DREFIELD {0}=\"{1}\"", propertyName.ToUpper(), val.Trim().FilterString("[\r\n]+", " ").Replace("\"", "\\\""));
                        strB.AppendLine();
                    }
                    else
                    {
                        // Nested properties are written without any parent prefix, so two nested
                        // objects with the same property name produce duplicate field names.
                        getInfoPropertys(propertyValue, strB);
                    }
                }
            }
        }
        #endregion
    }
}
