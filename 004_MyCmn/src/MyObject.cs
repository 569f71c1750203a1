/*
 * Provides process-wide helpers and a recursive parser. The helpers are per-key lock objects, GUID
 * strings, a wrapping counter and seeded random numbers. The parser turns JSON-like text into a
 * dictionary of a type the caller chooses. ToMyDict strips comments, creates the root dictionary
 * by reflection and hands the text to StringJsonReader. StringJsonReader and StringArrayReader
 * call each other for nested objects and arrays, scanning with the two _getNextChar overloads and
 * converting bare tokens through TranslateValue. Each reader returns the index of its closing
 * brace or bracket, so the caller resumes scanning just after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace MyCmn
{
    public static class MyObject
    {
        /// <summary>
        /// Maps each key to one lock object. Entries are only added and stay for the life of the
        /// process, so one key always yields the same object.
        /// </summary>
        static Dictionary<string, object> Sync_Objects = new Dictionary<string, object>();
        static object _Sync_Object = new object();

        /// <summary>
        /// Returns the same object for equal keys, so callers can lock on a string key. The
        /// check-and-add runs under _Sync_Object so that two threads cannot create different
        /// objects for one key. A null key returns null instead of throwing.
        /// </summary>
        public static object GetLockObject(string FullUnionKey)
        {
            if (FullUnionKey == null) return null;
            lock (_Sync_Object)
            {
                if (!Sync_Objects.ContainsKey(FullUnionKey))
                {
                    Sync_Objects.Add(FullUnionKey, new object());
                }
                return Sync_Objects[FullUnionKey];
            }
        }

        /// <summary>
        /// 获取一个GUID
        /// </summary>
        public static string NewGuid()
        {
            // Format "N" gives the 32 hex digits without hyphens or braces.
            return System.Guid.NewGuid().ToString("N").ToLower();
        }


        #region 随机数
        static object _IdentitySync = new object();
        /// <summary>
        /// Counter shared by all callers; it starts at 10, so the first call returns 11.
        /// </summary>
        static int _Identity = 10;
        public static int GetRuntimeId()
        {
            lock (_IdentitySync)
            {
                // Once the counter has passed 214748364 it resets before incrementing. At
                // 214748364 the call still returns 214748365; the next call resets to 10 and
                // returns 11.
                if (_Identity > 214748364)
                {
                    _Identity = 10;
                }
                _Identity++;
                return _Identity;
            }
        }
        public static int GetRandom(int MinValue, int MaxValue)
        {
            // Each call builds a new Random whose seed is the current ticks plus a fresh runtime
            // id. Adding the id gives different seeds to calls in the same tick. The modulo keeps
            // the sum within int range before the cast. Next treats MaxValue as exclusive.
            var random = new System.Random((int)((System.DateTime.Now.Ticks + GetRuntimeId()) % int.MaxValue));
            return random.Next(MinValue, MaxValue);
        }
        /// <summary>
        /// GetRandom
        /// </summary>
        public static int GetRandomByLength(int Length)
        {
            // The bounds come from 10^(Length-1) and 10^Length, so Length 3 asks for a value from
            // 100 up to, but not including, 1000.
            return GetRandom(
                ValueProc.AsInt(Math.Pow(10, Length - 1), 0, false),
                ValueProc.AsInt(Math.Pow(10, Length), 0, false));
        }
        #endregion
    }


    public static class MyAutoMapper
    {
        #region Json 处理
        public static System.Collections.IDictionary ToMyDict(string str, Type dictType)
        {
            // Input without a value returns null rather than an empty dictionary.
            if (!ValueProc.HasValue(str)) return null;
            str = MyString.RemoveComment(str);
            // dictType must be an IDictionary type that can be created by its full name from its
            // own assembly. The same type is reused for every nested object.
            var resDict = dictType.Assembly.CreateInstance(dictType.FullName) as System.Collections.IDictionary;
            // Text after the root object's closing brace is not examined.
            var endIndex = StringJsonReader(resDict, dictType, str);
            return resDict;
        }

        /// <summary>
        /// 匹配值对（递归）
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="str"></param>
        static int StringJsonReader(System.Collections.IDictionary dict, Type dictType, string str, int start = 0)
        {
            var readKey = false;
            var keyString = "";
            var value = "";
            int endIndex = 0;

            // Non-throwing whitespace skip: all-blank input returns str.Length and leaves the
            // dictionary empty.
            start = _getNextChar(str, start, false);
            if (start < 0)
            {
                return str.Length;
            }
            // The root must begin with '{'.
            if (str[start] != '{')
            {
                throw new GodError("不识别的：" + str[start]);
            }
            else if (str[start] == '[')
            {
                throw new GodError("数组不能转换到字典上");
            }
            var first = _getNextChar(str, start + 1, true);
            // An empty object such as "{ }" returns the index of its '}' at once.
            if (str[first] == '}') return first;
            var i = start + 1;
            // readKey switches the loop between key mode and value mode: reading a key sets it,
            // and reading a value clears it.
            while (i < str.Length)
            {
                switch (str[i])
                {
                    case ' ':
                    case '\t':
                    case '\r':
                    case '\n':
                        break;
                    default:
                        #region 非特殊处理
                        {
                            if (readKey)
                            {
                                readKey = false;
                                switch (str[i])
                                {
                                    case '{':
                                        //递归
                                        {
                                            var subDict = dictType.Assembly.CreateInstance(dictType.FullName) as System.Collections.IDictionary;
                                            // Recursion returns the inner '}' index, so the
                                            // delimiter search below starts just past the nested
                                            // object.
                                            endIndex = StringJsonReader(subDict, dictType, str, i);
                                            dict[keyString] = subDict;
                                        }
                                        break;
                                    case '[':
                                        //递归
                                        {
                                            var subList = new List<object>();
                                            // Arrays are stored as object[], with nested objects
                                            // using dictType.
                                            endIndex = StringArrayReader(subList, dictType, str, i);
                                            var subChar = str[_getNextChar(str, i + 1, true)];
                                            dict[keyString] = subList.ToArray();
                                        }
                                        break;
                                    case '"':
                                        //字符串
                                        endIndex = _getNextChar(str, i + 1, '"');
                                        // _getNextChar skips any character after a backslash, so
                                        // an escaped quote does not end the string. The raw text
                                        // is then unescaped by RestoreFromJsonValue.
                                        value = MyString.Slice(str, i + 1, endIndex);
                                        value = MyString.RestoreFromJsonValue(value);
                                        dict[keyString] = value;
                                        break;
                                    case '\'':
                                        //字符串
                                        endIndex = _getNextChar(str, i + 1, '\'');
                                        value = MyString.Slice(str, i + 1, endIndex);
                                        value = MyString.RestoreFromJsonValue(value);
                                        dict[keyString] = value;
                                        break;
                                    default:
                                        //非字符串
                                        endIndex = _getNextChar(str, i, ',', '}');
                                        // A bare token runs up to the next ',' or '}'. For "a: 12
                                        // }" the token is " 12 ", which TranslateValue trims and
                                        // converts.
                                        value = MyString.Slice(str, i, endIndex);
                                        value = MyString.RestoreFromJsonValue(value);
                                        // Steps back one so that the search from endIndex + 1
                                        // finds this same delimiter again.
                                        endIndex = endIndex - 1;
                                        var typeVal = TranslateValue(value);
                                        // A token that translates to null, such as "null", leaves
                                        // the key absent instead of storing null.
                                        if (typeVal != null)
                                        {
                                            dict[keyString] = typeVal;
                                        }
                                        break;
                                }
                                // After any value, jumps to the next ',' or '}'. On '}' this
                                // object ends. On ',' the i++ at the bottom moves past it toward
                                // the next key.
                                i = _getNextChar(str, endIndex + 1, ',', '}');
                                if (str[i] == '}')
                                {
                                    return i;
                                }
                            }
                            else
                            {
                                switch (str[i])
                                {
                                    case '\'':
                                        endIndex = _getNextChar(str, i + 1, '\'');
                                        keyString = MyString.Slice(str, i + 1, endIndex);
                                        keyString = MyString.RestoreFromJsonValue(keyString);
                                        // A quoted key must be followed, after optional
                                        // whitespace, by ':'. The loop's i++ then steps past the
                                        // colon.
                                        i = _getNextChar(str, endIndex + 1, true);
                                        if (str[i] != ':')
                                        {
                                            throw new GodError("键(" + keyString + ")后面必须是 《:》");
                                        }
                                        break;
                                    case '"':
                                        endIndex = _getNextChar(str, i + 1, '"');
                                        keyString = MyString.Slice(str, i + 1, endIndex);
                                        keyString = MyString.RestoreFromJsonValue(keyString);
                                        i = _getNextChar(str, endIndex + 1, true);
                                        if (str[i] != ':')
                                        {
                                            throw new GodError("键(" + keyString + ")后面必须是 《:》");
                                        }
                                        break;
                                    default:
                                        // An unquoted key is everything up to ':', trimmed, so "
                                        // name : 1" gives "name".
                                        endIndex = _getNextChar(str, i, ':');
                                        keyString = MyString.Slice(str, i, endIndex).Trim();
                                        keyString = MyString.RestoreFromJsonValue(keyString);
                                        // Minus one so that the i++ at the end of the loop lands
                                        // on the first non-blank character of the value.
                                        i = _getNextChar(str, endIndex + 1, true) - 1;
                                        break;
                                }
                                readKey = true;
                            }
                        }
                        #endregion
                        break;
                }
                i++;
            }
            throw new GodError("找不到对象结束符");
        }

        /// <summary>
        /// 匹配值组（递归）
        /// </summary>
        /// <param name="aryValue"></param>
        /// <param name="str"></param>
        static int StringArrayReader(List<object> aryValue, Type dictType, string str, int start = 0)
        {
            // Unlike the object reader, this uses the throwing skip, so blank input raises an
            // error.
            start = _getNextChar(str, start, true);
            if (str[start] != '[')
            {
                throw new GodError("数组转换格式不正确");
            }
            var first = _getNextChar(str, start + 1, true);
            // An empty array such as "[ ]" returns the index of its ']'.
            if (str[first] == ']') return first;
            int endIndex = 0;
            var i = start + 1;
            while (i < str.Length)
            {
                // Skips whitespace before each element, including the one after a comma.
                i = _getNextChar(str, i, true);
                var c = str[i];

                #region 非特殊处理

                {
                    if (c == '{')
                    {
                        //递归
                        var subDict = dictType.Assembly.CreateInstance(dictType.FullName) as System.Collections.IDictionary;
                        endIndex = StringJsonReader(subDict, dictType, str, i);
                        aryValue.Add(subDict);
                    }
                    else if (c == '[')
                    {
                        //递归
                        var subList = new List<object>();
                        endIndex = StringArrayReader(subList, dictType, str, i);
                        aryValue.Add(subList.ToArray());
                    }
                    else if (c == '"')
                    {
                        //字符串
                        endIndex = _getNextChar(str, i + 1, '"');
                        string value = MyString.Slice(str, i + 1, endIndex);
                        value = MyString.RestoreFromJsonValue(value);
                        aryValue.Add(value);
                    }
                    else if (c == '\'')
                    {
                        //字符串
                        endIndex = _getNextChar(str, i + 1, '\'');
                        string value = MyString.Slice(str, i + 1, endIndex);
                        value = MyString.RestoreFromJsonValue(value);
                        aryValue.Add(value);
                    }
                    else
                    {
                        //非字符串
                        endIndex = _getNextChar(str, i, ',', ']');
                        string value = MyString.Slice(str, i, endIndex);
                        value = MyString.RestoreFromJsonValue(value);
                        // Unlike object values, a null token is added as a null element, so
                        // element positions are kept.
                        aryValue.Add(TranslateValue(value));
                        endIndex = endIndex - 1;
                    }
                    // After each element the next non-blank character must be ']' to finish or ','
                    // to continue; anything else throws below.
                    i = _getNextChar(str, endIndex + 1, true);
                    var tempChar = str[i];
                    if (tempChar == ']')
                    {
                        return i;
                    }
                    else if (tempChar == ',')
                    {
                        i = i + 1;
                        continue;
                    }
                    throw new GodError("不识别的数组值后续符");
                }

                #endregion

            }
            throw new GodError("找不到数据结束符");
        }

        /// <param name="val">机器化处理后值</param>
        static object TranslateValue(string val)
        {
            // Checks run in order: empty gives "", "null" gives null, true or false via
            // MyString.Is, "0" gives int 0, numbers go through CastToNumber, and anything else
            // stays a string, so "abc" returns "abc".
            if (val == null) { return null; }
            val = val.Trim();
            if (val == "") { return ""; }
            else if (val == "null") { return null; }
            else if (MyString.Is("true", val)) { return true; }
            else if (MyString.Is("false", val)) { return false; }
            else if (val == "0") { return 0; }
            else if (MyString.IsNumber(val = val.Trim()))
            {
                return MyString.CastToNumber(val, true);
            }
            else return val;
        }
        #endregion

        #region 基础 处理


        //忽略转义跳出
        static int _getNextChar(string html, int index, params char[] findChars)
        {
            // Returns the first index at or after index holding one of findChars. A backslash
            // makes the next character skipped, so in "a\,b" the escaped comma is not matched.
            // Reaching the end throws.
            int l = html.Length;
            while (index < l)
            {
                //safe for /" /' /\ 防止转义报错
                if (html[index] == '\\')
                {
                    index++;
                }
                else if (findChars.Contains(html[index])) return index;
                index++;
            }
            throw new GodError("找不到有效字符");
        }

        //忽略转义跳出
        static int _getNextChar(string html, int index, bool error)
        {
            // Returns the first non-whitespace character that is not escaped. Backslash pairs are
            // stepped over as a unit. If none is found, error chooses between throwing and
            // returning -1.
            int l = html.Length;
            char c;
            while (index < l)
            {
                c = html[index];
                switch (c)
                {
                    case ' ':
                    case '\t':
                    case '\r':
                    case '\n':
                        break;
                    default:
                        {
                            //safe for /" /' /\ 防止转义报错
                            if (c == '\\') { index++; break; }
                            return index;
                        }
                }
                index++;
            }
            if (error) throw new GodError("找不到有效字符");
            else return -1;
        }
        #endregion

    }

}
