namespace CVJianLi.Utils
{
    using System.Text.RegularExpressions;

    public static class StringExt
    {
        /// <param name="input"></param>
        /// <param name="fromStr">
        /// \\s+：空白
        /// \\t : 制表符
        /// \\r ：回车符
        /// \\n ：换行
        /// \\v ： 垂直制表符
        /// \\f ： 换页符
        /// \x0020 ： 空格（space）
        /// \x00A0 ： (no-break space)</param>
        /// <param name="toStr"></param>
        /// <returns></returns>
        public static string FilterString(this string input,string fromStr= "(\\a|\\t|\\n|\\s+)", string toStr = " ")
        {
            if (string.IsNullOrEmpty(input))
            {
                return "";
            }
            else
            {
                return Regex.Replace(input,fromStr,toStr);
            }
        }
    }
}
