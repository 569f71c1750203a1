/*
 * Extension and static helpers for strings: slicing, splitting, set membership, trimming pairs and
 * prefixes, parsing and extracting numbers with units, unescaping JSON, stripping comments, and
 * searching while skipping quotes. The quote scanners work character by character. RemoveComment
 * honours backslash escapes inside quotes; GetIndexChar_SkipInQuote does not.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MyCmn
{
    /// <summary>
    /// 字符串的扩展方法
    /// </summary>
    public static class MyString
    {
        /// <summary>
        /// 截取 [Start,End) ,负数从末尾倒数.
        /// </summary>
        public static string Slice(this string Value, int Start, int End)
        {
            if (Value == null) return null;
            var len = Value.Length;
            // Negative indices count from the end and clamp at 0. Example:
            // "FooHandler".Slice(0,-7) has len 10, so End becomes 3 and the result is "Foo".
            if (Start < 0) Start = Math.Max(0, len + Start);
            if (End < 0) End = Math.Max(0, len + End);
            if (Start > len) Start = len;
            if (End > len) End = len;
            // When Start is at or past End after clamping, the result is an empty string rather
            // than an exception.
            if (End <= Start) return string.Empty;
            return Value.Substring(Start, End - Start);
        }

        public static string Slice(this string Value, int Start)
        {
            if (Value == null) return null;
            return Slice(Value, Start, Value.Length);
        }

        /// <summary>
        /// 不区分大小写比较.
        /// </summary>
        public static bool Is(this string Value, string Other)
        {
            return string.Equals(Value, Other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 分隔; 相邻的分隔符之间是空项. null 为空数组.
        /// </summary>
        public static string[] MySplit(this string Value, params char[] Seps)
        {
            if (Value == null) return new string[0];
            // Empty entries are kept: "a,,b" gives "a", "", "b".
            return Value.Split(Seps);
        }

        public static string[] Split(string Value, string Sep)
        {
            if (string.IsNullOrEmpty(Value)) return new string[0];
            // Unlike MySplit, empty entries are dropped, and empty or null input returns no items.
            return Value.Split(new[] { Sep }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static bool IsIn<T>(this T Value, params T[] Set)
        {
            // A null set gives false instead of throwing.
            return Set != null && Set.Contains(Value);
        }

        public static bool IsIn<T>(this T Value, IEqualityComparer<T> Compare, params T[] Set)
        {
            return Set != null && Set.Contains(Value, Compare);
        }

        /// <summary>
        /// 去除一对首尾.
        /// </summary>
        public static string TrimWithPair(this string Value, string Left, string Right)
        {
            if (Value == null) return null;
            // The length check stops a pair from overlapping: "[" with "[" and "]" stays
            // unchanged, while "[]" becomes "".
            if (Value.Length >= Left.Length + Right.Length && Value.StartsWith(Left) && Value.EndsWith(Right))
                return Value.Substring(Left.Length, Value.Length - Left.Length - Right.Length);
            return Value;
        }

        public static string TrimStart(this string Value, string Prefix)
        {
            // The empty-prefix check keeps this loop from running forever. Every repeat is
            // removed, so "aaab" with "a" gives "b".
            if (Value == null || string.IsNullOrEmpty(Prefix)) return Value;
            while (Value.StartsWith(Prefix)) Value = Value.Substring(Prefix.Length);
            return Value;
        }

        public static string Remove(this string Value, string Find)
        {
            if (Value == null || string.IsNullOrEmpty(Find)) return Value;
            return Value.Replace(Find, "");
        }

        public static bool IsNumber(string Value)
        {
            double d;
            // Uses invariant culture with Float style: "1e3" and "-2.5" pass, "1,000" fails.
            return Value.HasValue() && double.TryParse(Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// 转为数字: 整数为 int 或 long, 其它为 decimal 或 double
        /// </summary>
        public static object CastToNumber(string Value, bool Compress)
        {
            // Value must not be null.
            Value = Value.Trim();
            long l;
            if (long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
            {
                // Example with Compress: "42" gives int, "3000000000" gives long and "1.5" gives
                // decimal. Without Compress, integers stay long and "1.5" gives double.
                // Non-numeric text throws from double.Parse.
                if (Compress && l >= int.MinValue && l <= int.MaxValue) return (int)l;
                return l;
            }
            decimal m;
            if (Compress && decimal.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out m)) return m;
            return double.Parse(Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Json 转义还原.
        /// </summary>
        public static string RestoreFromJsonValue(string Value)
        {
            // Text without a backslash is returned as the same instance.
            if (Value == null || Value.IndexOf('\\') < 0) return Value;
            var sb = new StringBuilder();
            for (int i = 0; i < Value.Length; i++)
            {
                var c = Value[i];
                // A lone trailing backslash is kept as it is.
                if (c != '\\' || i == Value.Length - 1) { sb.Append(c); continue; }
                c = Value[++i];
                switch (c)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 < Value.Length)
                        {
                            sb.Append((char)Convert.ToInt32(Value.Substring(i + 1, 4), 16));
                            i += 4;
                        }
                        break;
                    // Handles \", \\ and \/ by emitting the escaped character itself.
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 去除 // 与 /* */ 注释, 引号内的不去.
        /// </summary>
        public static string RemoveComment(string Value)
        {
            if (Value == null) return null;
            var sb = new StringBuilder();
            char quote = '\0';
            for (int i = 0; i < Value.Length; i++)
            {
                var c = Value[i];
                if (quote != '\0')
                {
                    sb.Append(c);
                    // The escaped character is copied along with its backslash, so \" does not
                    // close the quote.
                    if (c == '\\' && i + 1 < Value.Length) sb.Append(Value[++i]);
                    else if (c == quote) quote = '\0';
                    continue;
                }
                if (c == '"' || c == '\'') { quote = c; sb.Append(c); continue; }
                if (c == '/' && i + 1 < Value.Length && Value[i + 1] == '/')
                {
                    while (i < Value.Length && Value[i] != '\n') i++;
                    // The newline that ends a line comment is kept, so the line structure
                    // survives.
                    if (i < Value.Length) sb.Append('\n');
                    continue;
                }
                if (c == '/' && i + 1 < Value.Length && Value[i + 1] == '*')
                {
                    var end = Value.IndexOf("*/", i + 2);
                    i = end < 0 ? Value.Length : end + 1;
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 从 Start 开始查找字符, 跳过引号内的, 找不到返回 -1.
        /// </summary>
        public static int GetIndexChar_SkipInQuote(string Value, int Start, params char[] Chars)
        {
            char quote = '\0';
            // Quotes here have no escape handling. Example: `a"b,c",d` searched from 0 for ','
            // returns 6, skipping the comma inside the quotes. Quote characters themselves are
            // never returned.
            for (int i = Start; i < Value.Length; i++)
            {
                var c = Value[i];
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                    continue;
                }
                if (c == '"' || c == '\'') { quote = c; continue; }
                if (Chars.Contains(c)) return i;
            }
            return -1;
        }

        public static bool HasNoValue<T>(this T Value)
        {
            return !Value.HasValue();
        }

        public static T Iif<T>(this T Value, Func<T, bool> Condition, T Replace)
        {
            return Condition(Value) ? Replace : Value;
        }

        /// <summary>
        /// Matches digits with an optional fraction but no sign, so "-5" yields 5.
        /// </summary>
        static Regex NumberReg = new Regex(@"\d+(\.\d+)?", RegexOptions.Compiled);

        /// <summary>
        /// 取出文本中的第一个整数(无符号).
        /// </summary>
        public static int TakeOutInt(this string Value, int DefaultValue = 0)
        {
            var mat = Regex.Match(Value ?? "", @"\d+");
            int ret;
            // A digit run too long for int fails TryParse, and DefaultValue is returned.
            return mat.Success && int.TryParse(mat.Value, out ret) ? ret : DefaultValue;
        }

        /// <summary>
        /// 取出文本中的第一个数字(无符号).
        /// </summary>
        public static double TakeOutDouble(this string Value, double DefaultValue = 0)
        {
            var mat = NumberReg.Match(Value ?? "");
            return mat.Success ? double.Parse(mat.Value, CultureInfo.InvariantCulture) : DefaultValue;
        }

        /// <summary>
        /// 取出文本中的第一个数字(无符号), 乘以其后的单位(百,千,K,万,W,亿).
        /// </summary>
        public static double TakeOutDoubleWithUint(this string Value, double DefaultValue = 0)
        {
            var mat = NumberReg.Match(Value ?? "");
            if (!mat.Success) return DefaultValue;
            var ret = double.Parse(mat.Value, CultureInfo.InvariantCulture);
            // Value cannot be null here, because a match on "" never succeeds.
            var rest = Value.Substring(mat.Index + mat.Length).TrimStart();
            if (rest.Length == 0) return ret;
            // Upper-casing lets 'k' and 'w' match as well. Example: "3.5万" gives 35000 and "2 k"
            // gives 2000. Any other following character leaves the number unchanged.
            switch (char.ToUpperInvariant(rest[0]))
            {
                case '百': return ret * 100;
                case '千':
                case 'K': return ret * 1000;
                case '万':
                case 'W': return ret * 10000;
                case '亿': return ret * 100000000;
            }
            return ret;
        }
    }
}
