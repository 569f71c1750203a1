/*共享上下文[全文说明]:
 * 格式化的数据方法都定义为扩展方法,因为这样比较方便之后可以调用
 * 以AsXxxx开头的是格式化数据的扩展方法
 */


using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MyCmn;
using System.IO;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Data;
using System.Collections.Specialized;
using System.Xml;
using System.Configuration;
using System.Web;
using System.Net;

namespace MyCmn
{
    /// <summary>
    /// Converts loosely typed values, such as boxed objects, strings, DBNull and Json.NET tokens,
    /// into concrete .NET types, and copies data between dictionaries and objects through
    /// reflection. Most numeric AsXxx converters share one rule: null, DBNull, unreadable input and
    /// a result of zero all give the caller's defaultValue. AsType(Type, object) sends each target
    /// TypeCode to those converters and falls back to changeType, which tries TypeDescriptor
    /// converters and then Json.NET tokens; As&lt;T&gt;, SetMyValue, TransferFromDict and CopyTo
    /// all build on it. Member reads, writes and method calls made through GetMyValue, SetMyValue
    /// and Invoke can be taken over by the static On… events, which every caller in the process
    /// shares. The remaining methods are standalone sequence, dictionary, tree, HTTP-header,
    /// registry and DbType helpers.
    /// </summary>
    public static class ValueProc
    {
        
        /// <summary>
        /// Rewrites entries of dict in place and returns the same dict for chaining. Only keys that
        /// name a public enum property or field of T are touched. Each stored value is replaced by
        /// a boxed value of that member's enum type.
        /// </summary>
        public static Map<object> UpdateEnums<T>(this Map<object> dict, T entity)where T : class, new()
        {
            var type = typeof(T);
            foreach (var p in type.GetProperties())
            {
                if (p.PropertyType.IsEnum == false)
                    continue;
                // Members with no entry in dict are skipped, so no new keys are ever added.
                if (dict.ContainsKey(p.Name) == false)
                    continue;
                var type0 = dict[p.Name].GetType();
                // Enum.IsDefined with a string matches member names only. Numeric text such as "2"
                // therefore takes the first branch and becomes the member whose value is 2.
                // Unreadable text such as "abc" gives AsInt's 0 and becomes the member with value
                // 0. A defined name such as "Red" goes to Enum.Parse. A value that is already an
                // enum counts as numeric and is carried over by its number.
                if (ValueProc.IsNumberType(type0) || Enum.IsDefined(p.PropertyType, dict[p.Name].AsString("")) == false)
                {
                    dict[p.Name] = Enum.ToObject(p.PropertyType, dict[p.Name].AsInt(0));
                }
                else
                {
                    dict[p.Name] = Enum.Parse(p.PropertyType, dict[p.Name].AsString(""));
                }
            }
            foreach (var f in type.GetFields())
            {
                // Public fields are converted by the same rule as the properties above.
                if (f.FieldType.IsEnum == false)
                    continue;
                if (dict.ContainsKey(f.Name) == false)
                    continue;
                var type0 = dict[f.Name].GetType();
                if (ValueProc.IsNumberType(type0) || Enum.IsDefined(f.FieldType, dict[f.Name].AsString("")) == false)
                {
                    dict[f.Name] = Enum.ToObject(f.FieldType, dict[f.Name].AsInt(0));
                }
                else
                {
                    dict[f.Name] = Enum.Parse(f.FieldType, dict[f.Name].AsString(""));
                }
            }
            return dict;
        }

        /// <summary>
        /// 得到一个异常中的GodError(可能是任何层的内部异常)
        /// </summary>
        /// <param name="exceptionError"></param>
        /// <returns></returns>
        public static GodError GetGodError(this Exception exceptionError)
        {
            // The test runs before descending, so the outermost GodError wins when several are
            // nested. The walk returns null once an exception has no InnerException left.
            if (exceptionError is GodError)
                return exceptionError as GodError;
            if (exceptionError.InnerException == null)
                return null;
            return GetGodError(exceptionError.InnerException);
        }
        /// <summary>
        /// Returns Node itself, so calls can be chained. When TreeNode is null nothing is attached
        /// and the result is null, the default of the reference type T.
        /// </summary>
        public static T AppendTo<T>(this T Node, HtmlTreeTagNode TreeNode)where T:HtmlNode
        {
            if (TreeNode == null)
                return default(T);
            // Only tree-tag nodes carry a Parent link, and it is set before AddNode is called.
            if (Node.Type == HtmlNode.NodeType.TreeTag)
            {
                (Node as HtmlTreeTagNode).Parent = TreeNode;
            }
            TreeNode.AddNode(Node);
            return Node;
        }
        /// <summary>
        /// Writes one Log.To entry holding a category, the message, a detail text and the stack
        /// trace. The category is "GodError" for GodError instances and "Exception" for everything
        /// else. AsString falls back to its second argument on null or empty text. So a non-empty
        /// Detail wins, and otherwise the GodError's own Detail or the exception's Source is
        /// logged.
        /// </summary>
        public static void ToLog(this Exception exp, string Detail=null)
        {
            if (exp is GodError)
            {
                var gd=exp as GodError;
                Log.To("GodError", exp.Message, ValueProc.AsString(Detail, gd.Detail), exp.StackTrace);
                return;
            }
            Log.To("Exception", exp.Message,ValueProc.AsString(Detail, exp.Source), exp.StackTrace);
        }
        /// <summary>
        /// 给HttpWebRequest 设置首部
        /// </summary>
        /// <param name="myRequest"></param>
        /// <param name="Key"></param>
        /// <param name="val"></param>
        public static void SetHeader(this HttpWebRequest myRequest, string Key, string val)
        {
            // HttpWebRequest does not let restricted headers be added through Headers.Add and
            // exposes them as properties instead. Unrestricted names therefore go straight into
            // the collection. Restricted names are routed to the matching property below, and a
            // restricted name with no branch here, such as Content-Length, is dropped without an
            // error.
            if (WebHeaderCollection.IsRestricted(Key) == false)
            {
                myRequest.Headers.Add(Key, val);
                return;
            }
            // AddRange with a single int asks for the bytes from that offset to the end, or for
            // the last that many bytes when the number is negative. val is read with AsInt, so
            // "500" gives 500. Text that is not a plain number, such as "bytes=0-499", gives 0 and
            // so requests everything from the start.
            if (MyString.Is(Key, "Range"))
            {
                myRequest.AddRange(val.AsInt(0));return;
            }
            if (MyString.Is(Key, "If-Modified-Since"))
            {
                // Date headers are read with AsDateTime, so text it cannot parse sets
                // DateTime.MinValue, its default.
                myRequest.IfModifiedSince = val.AsDateTime();
                return;
            }
            if (MyString.Is(Key, "Accept"))
            {
                myRequest.Accept = val;
                return;
            }
            if (MyString.Is(Key, "Content-Type"))
            {
                myRequest.ContentType = val;
                return;
            }
            if (MyString.Is(Key, "Expect"))
            {
                myRequest.Expect = val;
                return;
            }
            if (MyString.Is(Key, "Date"))
            {
                myRequest.Date = val.AsDateTime();
                return;
            }
            if (MyString.Is(Key, "Host"))
            {
                myRequest.Host = val;
                return;
            }
            if (MyString.Is(Key, "Referer"))
            {
                myRequest.Referer = val;
                return;
            }
            if (MyString.Is(Key, "Transfer-Encoding"))
            {
                myRequest.TransferEncoding = val;
                return;
            }
            if (MyString.Is(Key, "User-Agent"))
            {
                myRequest.UserAgent = val;
                return;
            }
            if (MyString.Is(Key, "KeepAlive"))
            {
                myRequest.KeepAlive = val.AsBool();
                return;
            }
        }
        /// <summary>
        /// 克隆一个实体的副本(实体必须定义为可序列化的)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Entity"></param>
        /// <returns></returns>
        public static T CloneEntity<T>(this T Entity)
        {
            // Null input returns default(T). Value types are returned directly, because passing
            // them in already made a copy. Only reference types take the serialization round trip
            // below.
            if (object.Equals(Entity, null))
                return default(T);
            Type type = typeof(T);
            if (type.IsPrimitive)
                return Entity;
            if (type.IsValueType)
                return Entity;
            // The whole object graph is written with BinaryFormatter and read back, giving a deep
            // copy with its own instances. Every type reachable from Entity must be marked
            // serializable, or Serialize throws SerializationException. The Clone context state
            // lets serialization callbacks and ISerializable implementations see that the stream
            // only serves to copy.
            using (var stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Context = new StreamingContext(StreamingContextStates.Clone);
                formatter.Serialize(stream, Entity);
                // Rewinding to 0 lets Deserialize read what was just written from its start.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
        /// <summary>
        /// 当一个对象的字段已经赋值,将对象里面的同名属性自动拷贝过来
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="toEntity"></param>
        public static void CopyTo<T>(object entity, T toEntity)where T:class
        {
            // Both arguments go to GodError.Check, each with its own message, before any
            // reflection runs.
            GodError.Check(entity == null, "拷贝源不能为空");
            GodError.Check(toEntity == null, "拷贝目标对象不能为空");
            // The source is inspected by its runtime type but the target only by the static type
            // T. When toEntity is a subclass of T, members declared only on the subclass are not
            // filled.
            var type1=entity.GetType();
            var type2 = typeof(T);
            var ps1 = type1.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            var ps2 = type2.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // Properties are paired with a comparer that tests both name and property type, so an
            // int Age on the source is not copied into a long Age on the target. All with a lambda
            // that always returns true only forces the copy to run for every pair. Values move
            // through GetMyValue and SetMyValue, so getter-less source and setter-less target
            // properties are skipped, the value passes through AsType, and subscribed hooks take
            // over.
            ps1.Intersect(ps2, new CommonEqualityComparer<PropertyInfo>((a,b)=>a.Name==b.Name && a.PropertyType==b.PropertyType)).All(p =>
            {
                var val = ValueProc.GetMyValue(ps1.First(o => o.Name == p.Name), entity);
                ValueProc.SetMyValue(ps2.First(o => o.Name == p.Name), toEntity, val);
                return true;
            });

            // Public instance fields are matched separately by the same name-and-type rule. A
            // source property is never copied into a target field of the same name, and a source
            // field never into a property.
            var fs1 = type1.GetFields(BindingFlags.Instance | BindingFlags.Public);
            var fs2 = type2.GetFields(BindingFlags.Instance | BindingFlags.Public);
            fs1.Intersect(fs2, new CommonEqualityComparer<FieldInfo>((a, b) => a.Name == b.Name && a.FieldType == b.FieldType)).All(p =>
            {
                var val = ValueProc.GetMyValue(fs1.First(o => o.Name == p.Name), entity);
                ValueProc.SetMyValue(fs2.First(o => o.Name == p.Name), toEntity, val);
                return true;
            });
        }

        /// <summary>
        /// 把IDictionary数据源转换成实体对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Dict"></param>
        /// <paramref name="Model"/>需要创建实例,如果本身是匿名的,禁止调用此方法
        /// <returns></returns>
        public static T TransferFromDict<T>(this IDictionary Dict, T Model)
        {
            var model = Model;
            // A null Dict leaves Model untouched and returns it as it is.
            if (Dict == null)
                return model;
            // The runtime type of the model chooses the branch, not T. A Dictionary passed in as
            // object still takes the dictionary path.
            var modelType = model.GetType();

            TypeCode code = Type.GetTypeCode(modelType);
            // Simple value types such as int, bool, decimal, DateTime or an enum take only the
            // first value of Dict, in its enumeration order, converted by As<T>. The keys are
            // ignored. An empty Dict gives ElementAt's null, which AsType turns into the type's
            // default.
            if (modelType.IsValueType && IsSimpleType(modelType))
            {
                return ValueProc.As<T>(ValueProc.ElementAt(Dict.Values, 0));
            }
            // Text-like models get the same first-value conversion. As<T> builds a new string,
            // StringBuilder or StringLinker, so the instance passed in is not filled.
            if (code == TypeCode.String || modelType.FullName == "System.Text.StringBuilder" || modelType.FullName == "MyCmn.StringLinker")
            {
                return ValueProc.As<T>(ValueProc.ElementAt(Dict.Values, 0));
            }
            if (modelType.IsClass)
            {
                var modelDict = model as IDictionary;
                if (modelDict != null)
                {
                    // getGenericType walks the base-class chain looking for a closed
                    // Dictionary<,>, so a subclass of Dictionary<string,int> also gets converted
                    // keys and values. A Hashtable, or any IDictionary with no such base, has no
                    // type arguments and takes the raw copy below.
                    var genericType = modelType.getGenericType("Dictionary`2");
                    var argTypes = genericType == null ? new Type[0] : genericType.GetGenericArguments();
                    if (argTypes.Length == 2)
                    {
                        foreach (var key in Dict.Keys)
                        {
                            var oKey = key;
                            // Keys and values are converted to the dictionary's type arguments
                            // with AsType. For Dictionary<string,int>, an entry "a" → "5" is
                            // stored as "a" → 5. The indexer overwrites an existing key instead of
                            // throwing.
                            modelDict[ValueProc.AsType(argTypes[0], oKey)] = ValueProc.AsType(argTypes[1], Dict[oKey]);
                        }
                    }
                    else
                    {
                        foreach (var key in Dict.Keys)
                        {
                            var oKey = key;
                            // Without type arguments each entry is copied unchanged. The indexer
                            // again overwrites keys that are already present.
                            modelDict[oKey] = Dict[oKey];
                        }
                    }
                    return (T)(object)modelDict;


                }
                // Any other class is filled member by member, and dotted keys reach into nested
                // objects.
                ValueProc.Dict2DeepObj(Dict, model);
                return model;
            }
            // Structs that are not simple types, such as Guid or TimeSpan, reach this line and
            // throw GodError.
            throw new GodError("不支持的Model类型！");
        }

        /// <summary>
        /// Each key of Dict is assigned, through SetMyValue, to the public property of model with
        /// that exact name, or failing that to a public field. A key with a dot after its first
        /// character is split at the first dot. The part before the dot names a member of model and
        /// the rest becomes a key one level down. So "Addr.City" fills City on model.Addr, and
        /// "A.B.C" recurses twice. Names that match no member are ignored, and a null model does
        /// nothing.
        /// </summary>
        private static void Dict2DeepObj(IDictionary Dict, object model)
        {
            if (object.Equals(model, null))
                return;
            var modelType = model.GetType();
            var deepProList = new Dictionary<string, Dictionary<string, object>>();
            foreach (var key in Dict.Keys)
            {
                // Keys for which HasValue is false, such as null or an empty string, are skipped.
                if (key.HasValue() == false)
                    continue;
                var value = Dict[key];
                var oKeyStr = key.ToString();
                var pos = oKeyStr.IndexOf('.');
                // The test is pos > 0, not >= 0. A key that starts with a dot is therefore looked
                // up as a plain member name and matches nothing.
                if (pos > 0)
                {
                    var pKey = oKeyStr.Substring(0, pos);
                    if (deepProList.ContainsKey(pKey) == false)
                    {
                        deepProList[pKey] = new Dictionary<string, object>();
                    }
                    // Tails are first gathered per prefix, so each nested member is visited only
                    // once, whatever order the keys of Dict come in.
                    deepProList[pKey][oKeyStr.Substring(pos + 1, oKeyStr.Length - pos - 1)] = Dict[key];
                }
                else
                {
                    // GetProperty(string) matches public members with exact case only, and a
                    // property takes precedence over a field of the same name.
                    var pro = modelType.GetProperty(oKeyStr);
                    if (pro != null)
                    {
                        ValueProc.SetMyValue(pro, model, value);
                    }
                    else
                    {
                        var fie = modelType.GetField(oKeyStr);
                        if (fie != null)
                        {
                            ValueProc.SetMyValue(fie, model, value);
                        }
                    }

                }
            }
            // Nested groups run only after every flat key. If Dict holds both "Addr" and
            // "Addr.City", the object assigned from "Addr" is the one whose City then gets filled.
            if (deepProList.Count > 0)
            {
                foreach (var deepInfo in deepProList)
                {
                    var pKey = deepInfo.Key;
                    var deepData = deepInfo.Value;
                    var pro = modelType.GetProperty(pKey);
                    if (pro != null)
                    {
                        // An existing member value is reused. Otherwise a new instance is made
                        // with the member type's parameterless constructor and assigned back
                        // before recursing, so the filled object ends up attached to model. A type
                        // without such a constructor makes Activator.CreateInstance throw
                        // MissingMethodException.
                        var obj = ValueProc.GetMyValue(pro, model);
                        if (object.Equals(obj, null))
                        {
                            obj = Activator.CreateInstance(pro.PropertyType);
                            ValueProc.SetMyValue(pro, model, obj);
                        }
                        ValueProc.Dict2DeepObj(deepData, obj);
                    }
                    else
                    {
                        var fie = modelType.GetField(pKey);
                        if (fie != null)
                        {
                            var obj = ValueProc.GetMyValue(fie, model);
                            if (object.Equals(obj, null))
                            {
                                obj = Activator.CreateInstance(fie.FieldType);
                                ValueProc.SetMyValue(fie, model, obj);
                            }
                            ValueProc.Dict2DeepObj(deepData, obj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Yields the elements whose index lies in [startIndex, endIndex). A negative bound counts
        /// from the end by adding the element count. For five items, Slice(-2, 5) becomes Slice(3,
        /// 5) and yields indexes 3 and 4. Slice(1, -1) becomes Slice(1, 4) and yields indexes 1 to
        /// 3. A null or empty source gives a new empty list; otherwise the result is a lazy Where
        /// filter.
        /// </summary>
        public static IEnumerable<TSource> Slice<TSource>(this IEnumerable<TSource> source, int startIndex, int endIndex)
        {
            if (source == null || source.Count() == 0)
                return new List<TSource>();
            if (startIndex < 0)
                return Slice(source, source.Count() + startIndex, endIndex);
            if (endIndex < 0)
                return Slice(source, startIndex, source.Count() + endIndex);
            return source.Where((value, index) => { return index >= startIndex && index < endIndex; });
        }

        /// <summary>
        /// 对Source进行切片处理
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="startIndex">从该索引开始</param>
        /// <returns></returns>
        public static IEnumerable<TSource> Slice<TSource>(this IEnumerable<TSource> source, int startIndex)
        {
            // With int.MaxValue as the end, every element from startIndex on passes the index
            // test, so Slice(-2) yields the last two elements.
            return source.Slice(startIndex, int.MaxValue);
        }

        public static bool Contains<TSource>(this IEnumerable<TSource> data, Func<TSource, bool> equalFunc)
        {
            // True when at least one element satisfies equalFunc, since All stops at the first
            // match. An empty sequence gives false.
            return !data.All(o => equalFunc(o) == false);
        }

        /// <summary>
        ///  把otherKeyValue赋值到当前字典,字典本身
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dict"></param>
        /// <param name="other2">填充数据，其它字典</param>
        /// <returns></returns>
        public static IDictionary<TKey, TValue> Add<TKey, TValue>(this IDictionary<TKey, TValue> dict, IDictionary<TKey, TValue> other2)
        {
            // Returns dict itself, changed in place. A null other2, an empty other2 or a null dict
            // leaves everything as it was.
            if (other2 == null)
                return dict;
            if (dict == null)
                return dict;
            if (other2.Count == 0)
                return dict;
            foreach (var key in other2.Keys)
            {
                // IDictionary.Add is used rather than the indexer. A key already in dict raises
                // the dictionary's duplicate-key error, ArgumentException for Dictionary<,>, and
                // the entries copied before it stay in dict.
                dict.Add(key, other2[key]);
            }
            return dict;
        }

        /// <summary>
        /// 通过补充原素后后再结合
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="data"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> AddOne<TSource>(this IEnumerable<TSource> data, TSource Value)
        {
            // A null source still yields the single value. Otherwise Concat appends Value lazily
            // at the end and leaves data unchanged.
            if (data == null)
                return new TSource[] { Value };
            return data.Concat(new TSource[] { Value });
        }

        /// <summary>
        /// 排除重复并除集
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="data"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> Minus<TSource>(this IEnumerable<TSource> data, IEnumerable<TSource> other)
        {
            // Keeps, in their original order, the elements of data for which MyString.IsIn reports
            // no match in other. Repeated elements of data are all kept. other.ToArray() runs
            // inside the predicate, so other is enumerated once for each element of data. A null
            // other returns data unchanged.
            if (other != null)
                return data.Where(o => false == MyString.IsIn(o, other.ToArray()));
            return data;
        }

        /// <summary>
        /// 排除重复并除集
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="data"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> Minus<TSource>(this IEnumerable<TSource> data, IEnumerable<TSource> other, IEqualityComparer<TSource> compare)
        {
            // Filters the same way as the overload above, but hands compare to MyString.IsIn for
            // the membership test.
            if (other != null)
                return data.Where(o => false == MyString.IsIn(o, compare, other.ToArray()));
            return data;
        }

        /// <summary>
        /// 排除重复并除集
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="data"></param>
        /// <param name="otherFunc"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> Minus<TSource>(this IEnumerable<TSource> data, Func<TSource, bool> otherFunc)
        {
            // Drops the elements for which otherFunc returns true. A null otherFunc keeps them
            // all.
            if (otherFunc != null)
                return data.Where(o => false == otherFunc(o));
            return data;
        }

        /// <summary>
        /// 按比较函数去除重复项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="Comparer">判断两项是否相等的函数</param>
        /// <returns></returns>
        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source, Func<T, T, bool> Comparer)
        {
            // The pairwise function is wrapped in CommonEqualityComparer for Enumerable.Distinct,
            // which keeps the first occurrence of each distinct item in source order.
            return source.Distinct(new CommonEqualityComparer<T>(Comparer));
        }

        /// <summary>
        /// 开始"遍历"(而不是应用)
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="predicate">(包括序号)函数,返回True继续,返回False终止</param>
        /// <returns></returns>
        public static bool ForEach<TSource>(this IEnumerable<TSource> source, Func<TSource, int, bool> predicate)
        {
            if (source == null)
                return false;
            if (predicate == null)
                return false;
            // index starts at -1 and is raised before each call, so the first element receives
            // index 0. All stops at the first false. The result is true only when every call
            // returned true or the source was empty. A null source or predicate gives false
            // without calling anything.
            var index = -1;
            return source.All(o => { index++; return predicate(o, index); });
        }

        public static string Join<T>(this IEnumerable<T> Value, string separator)
        {
            // Each element goes through AsString, so null and DBNull elements appear as empty
            // text. [1, null, 3] joined with "," gives "1,,3".
            return string.Join(separator, Value.Select(o => ValueProc.AsString(o)).ToArray());
        }

        public static int IndexOf<TSource>(this IEnumerable<TSource> Source, TSource one)
        {
            // Gives the zero-based position of the first element that Equals one, or -1 when none
            // does.
            return IndexOf(Source, a => a.Equals(one));
        }
        /// <summary>
        /// Walks the sequence with its own enumerator and returns at the first match, so later
        /// elements are never produced. -1 after the end means nothing matched. The using block
        /// disposes the enumerator on both exits.
        /// </summary>
        public static int IndexOf<TSource>(this IEnumerable<TSource> Source, Func<TSource, bool> func)
        {
            int index = -1;
            using (var enm = Source.GetEnumerator())
            {
                while (enm.MoveNext())
                {
                    index++;
                    if (func(enm.Current))
                        return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Yields one item from first, then one from second, in turn. Whatever is left of second
        /// follows at the end, and items left in first keep coming one per loop after second runs
        /// out. [1,2,3] with [a] gives 1,a,2,3, and [1] with [a,b,c] gives 1,a,b,c. Both
        /// enumerators are created only when iteration starts and are disposed when it ends or is
        /// abandoned.
        /// </summary>
        public static IEnumerable<TSource> InsertAlternate<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
        {
            using (var e1 = first.GetEnumerator())
            using (var e2 = second.GetEnumerator())
            {
                while (e1.MoveNext())
                {
                    yield return e1.Current;
                    if (e2.MoveNext())
                        yield return e2.Current;
                }
                while (e2.MoveNext())
                {
                    yield return e2.Current;
                }
            }
        }
        /// <summary>
        /// 混合
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> IntersectAndAlternate<TSource>(this IEnumerable<TSource> first,IEnumerable<TSource> second)
        {
            using (var e1 = first.GetEnumerator())
            using (var e2 = second.GetEnumerator())
            {
                // Stops as soon as either sequence runs out, so [1,2,3] with [a,b] gives 1,a,2,b.
                // e1 advances before e2 is tested, so in the last round the element taken from
                // first (3 here) is consumed but not yielded.
                while (e1.MoveNext() && e2.MoveNext())
                {
                    yield return e1.Current;
                    yield return e2.Current;
                }
            }
        }

        /// <summary>
        /// Yields, in first's order, each element of first that EqualFunc pairs with at least one
        /// element of other. Repeated elements of first are all kept. other is enumerated afresh
        /// for each element of first, so it must support being enumerated again. The break ends the
        /// inner scan at the first match.
        /// </summary>
        public static IEnumerable<TSource> Intersect<TSource, TOther>(this IEnumerable<TSource> first, IEnumerable<TOther> other, Func<TSource, TOther, bool> EqualFunc)
            where TSource : class
            where TOther : class
        {
            using (var e1 = first.GetEnumerator())
            {
                while (e1.MoveNext())
                {
                    using (var e2 = other.GetEnumerator())
                    {
                        while (e2.MoveNext())
                        {
                            if (EqualFunc(e1.Current, e2.Current))
                            {
                                yield return e1.Current;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazily projects a non-generic sequence through func. Nothing runs until the result is
        /// enumerated, and func runs again on every enumeration.
        /// </summary>
        public static IEnumerable<T> ToMyList<T>(this IEnumerable source, Func<object, T> func)
        {
            foreach (var val in source)
            {
                yield return func(val);
            }
        }

        public static Map<TValue> ToXmlDictionary<TValue>(this IEnumerable<KeyValuePair<string, TValue>> source)
        {
            // Enumerable.ToDictionary throws ArgumentException on a repeated key before any Map is
            // built.
            return new Map<TValue>(source.ToDictionary(o => o.Key, o => o.Value));
        }
        public static Map<TDescValue> ToXmlDictionary<TKey, TValue, TDescValue>(this IEnumerable<KeyValuePair<TKey, TValue>> source, Func<KeyValuePair<TKey, TValue>, string> keyFunc, Func<KeyValuePair<TKey, TValue>, TDescValue> valueFunc)
        {
            var xmlDict = new Map<TDescValue>();
            // Each pair is mapped through keyFunc and valueFunc and stored with the indexer. A
            // later pair whose derived key repeats an earlier one overwrites it. All with a
            // true-returning lambda only drives the loop over every pair.
            source.All(o =>
            {
                var Key = keyFunc(o);
                // A null derived key goes to GodError.Check together with a message factory, so
                // the text showing the original key is only built when needed.
                GodError.Check(Key == null,()=> "将:" + ValueProc.AsString(o.Key) + "转换成: 失败");
                xmlDict[Key] = valueFunc(o);
                return true;
            });
            return xmlDict;
        }

        public static Map<TElement> ToXmlDictionary<TSource, TElement>(this IEnumerable<TSource> source, Func<TSource, string> keySelector, Func<TSource, TElement> elementSelector)
        {
            // Both selectors run once per element, and a repeated key makes ToDictionary throw
            // ArgumentException.
            return new Map<TElement>(source.ToDictionary(keySelector, elementSelector));
        }

        /// <summary>
        /// 动作映射
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="OneTree">对象1</param>
        /// <param name="TwoTree">对象2</param>
        /// <param name="SubFunc">取子对象</param>
        /// <param name="EqualFunc">确定对象是否相等的方法</param>
        /// <param name="MatchFunc">对两个相等的对象1和对象2进行动作(Item1对象1,Item2 对象2,Item3 对象1的父对象)</param>
        /// <param name="TwoTreeNotMatchFunc">对象2不匹配对象1</param>
        public static void TreeMatch<T>(this T OneTree, T TwoTree,
            Func<T, List<T>> SubFunc,
            Func<T, T, bool> EqualFunc
            , Action<T, T, T> MatchFunc
            , Action<T, List<T>> TwoTreeNotMatchFunc)
            where T : class
        {
            // Unequal roots end the walk at once. TwoTree alone is reported as unmatched with a
            // null parent, and MatchFunc is never called.
            if (EqualFunc(OneTree, TwoTree) == false)
            {
                TwoTreeNotMatchFunc(null, new List<T>() { TwoTree });
                return;
            }
            var list = new List<T>();
            // OneTree's child list is fetched once. Each child of TwoTree is then looked up in it
            // with EqualFunc, and children with no partner are collected in list.
            var OneChildren = SubFunc(OneTree);
            SubFunc(TwoTree).All(t =>
            {
                // The first equal child wins. If SubFunc returns the live list and MatchFunc
                // removes matched children from it, a later equal sibling of t pairs with the next
                // equal child instead.
                var one = OneChildren.FirstOrDefault(o => EqualFunc(o, t));
                if (one != null)
                {
                    // MatchFunc runs before the recursion, so it sees each pair before their own
                    // children are matched. The third argument is the OneTree parent of the
                    // matched child.
                    MatchFunc(one, t, OneTree);
                    TreeMatch(one, t, SubFunc, EqualFunc, MatchFunc, TwoTreeNotMatchFunc);
                }
                else
                {
                    list.Add(t);
                }
                return true;
            });

            // Unmatched TwoTree children are reported in one call per level, in TwoTree's order,
            // with the OneTree node as parent. A level where everything matched makes no call.
            if (list.Count > 0)
            {
                TwoTreeNotMatchFunc(OneTree, list);
            }

        }

        /// <summary>
        /// 出现的树中的两个不同的结构时,把OneTree中不匹配TwoTree的添加的到父对象中.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="OneTree"></param>
        /// <param name="TwoTree"></param>
        /// <param name="SubFunc"></param>
        /// <param name="EqualFunc"></param>
        public static void TreeAdd<T>(this T OneTree, T TwoTree,
            Func<T, List<T>> SubFunc,
            Func<T, T, bool> EqualFunc)
            where T : class
        {
            // MatchFunc does nothing here. Each batch of unmatched TwoTree children is appended to
            // SubFunc of the OneTree node they were compared under, so OneTree gains TwoTree's
            // extra branches as the same node instances, not copies. The change only sticks when
            // SubFunc returns the live child list. When the roots differ, the callback receives a
            // null parent, so SubFunc is then called with null.
            TreeMatch(OneTree, TwoTree, SubFunc, EqualFunc, (a, b, l) => { }, (a, b) =>
            {
                SubFunc(a).AddRange(b);
            });
        }


        /// <summary>
        /// 出现的树中的两个不同的结构时,把OneTree中不匹配TwoTree的移除掉.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="OneTree"></param>
        /// <param name="TwoTree"></param>
        /// <param name="SubFunc"></param>
        /// <param name="EqualFunc"></param>
        public static void TreeMinus<T>(this T OneTree, T TwoTree,
            Func<T, List<T>> SubFunc,
            Func<T, T, bool> EqualFunc)
            where T : class
        {
            // Every OneTree child that finds an equal child in TwoTree is removed from its
            // parent's list, through SubFunc(l), before its own subtree is visited. Unmatched
            // nodes stay, so OneTree keeps only the parts TwoTree lacks. The roots themselves are
            // never removed, and the unmatched callback does nothing.
            TreeMatch(OneTree, TwoTree, SubFunc, EqualFunc, (a, b, l) => { SubFunc(l).Remove(a); }, (a, b) =>
            {

            });
        }

       

        /// <summary>
        /// Positional lookup for a non-generic collection. A null collection, a negative index, or
        /// an index at or past Count gives null. Otherwise the enumerator is walked until the
        /// Index-th item, so index 2 returns the third item in enumeration order. A null element
        /// cannot be told apart from an out-of-range index.
        /// </summary>
        public static object ElementAt(ICollection collection, int Index)
        {
            if (collection == null)
                return null;
            if (Index < 0)
                return null;
            if (Index >= collection.Count)
                return null;
            var enm = collection.GetEnumerator();
            var nCount=0;
            while (enm.MoveNext())
            {
                if (nCount == Index)
                {
                    return enm.Current;
                }
                nCount++;
            }
            return null;
        }
        /// <summary>
        /// Checks in this order: null or DBNull, ICantToValueType, boxed bool, string, then
        /// IConvertible. Unlike the numeric converters, a false result is returned as it is rather
        /// than replaced by defaultValue.
        /// </summary>
        public static bool AsBool(this object Value, bool defaultValue = false)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            // The ICantToValueType test comes before any reading, so such objects are handed to
            // GodError.Check rather than converted.
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }
            var valueNullable = Value as bool?;
            if (valueNullable.HasValue)
            {
                return valueNullable.Value;
            }
            var valueStr = Value as string;
            // For strings, empty text gives defaultValue, "0" and "1" map to false and true, and
            // "yes"/"no" match ignoring case. After that, bool.TryParse accepts "True" or "false"
            // with surrounding whitespace. Any other text gives defaultValue, even when
            // defaultValue is true.
            if (valueStr != null)
            {
                if (valueStr.HasValue() == false)
                    return defaultValue;
                if (valueStr == "0")
                    return false;
                if (valueStr == "1")
                    return true;
                if (string.Equals(valueStr, "yes", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
                if (string.Equals(valueStr, "no", StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
                var theVal = defaultValue;
                if (bool.TryParse(valueStr, out theVal))
                {
                    return theVal;
                }
                return defaultValue;
            }
            // Numbers go through IConvertible.ToBoolean, where any non-zero value is true. Types
            // such as DateTime throw InvalidCastException from that call.
            if (Value is IConvertible)
            {
                var IVal = Value as IConvertible;
                if (IVal != null)
                    return IVal.ToBoolean(CultureInfo.CurrentCulture);
            }
            if (Value as int? != null)
            {
                return Value as int? != 0;
            }
            return defaultValue;
        }

        /// <summary>
        /// Every path that would produce 0 returns defaultValue instead, so AsInt("0", 5) is 5. The
        /// checks run in this order: null/DBNull, boxed int, empty string, ICantToValueType, string
        /// parsing, float, double, other IConvertible, then changeType.
        /// </summary>
        public static int AsInt(this object Value, int defaultValue = 0, bool Rounding = false)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            var valueNullable = Value as int?;
            if (valueNullable.HasValue)
            {
                if (valueNullable.Value != 0 ||valueNullable.HasValue==false)
                {
                    return valueNullable.Value;
                }
                return defaultValue;
            }
            var valueStr = Value as string;
            var isValueStr = !object.Equals(valueStr, null);
            if (isValueStr)
            {
                if (valueStr.HasValue() == false)
                    return defaultValue;
            }
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }
            var destInt = defaultValue;
            if (isValueStr)
            {
                 var LengthPos = valueStr.IndexOf('.');
                // Text with a dot has two paths. With Rounding it is read as decimal and rounded
                // half away from zero, so "2.5" gives 3 and "-2.5" gives -3, and results outside
                // the int range give defaultValue. Without Rounding the text is passed to
                // MyString.Slice with the dot's position as end before being parsed.
                if (LengthPos >= 0)
                {
                    if (Rounding)
                    {
                        var sumVal = Math.Round((decimal)Value.AsDecimal(((decimal)defaultValue)), MidpointRounding.AwayFromZero);
                        if (sumVal > Int32.MaxValue)
                            return defaultValue;
                        if (sumVal < Int32.MinValue)
                            return defaultValue;
                        destInt = (int)sumVal;
                        if (destInt != 0)
                            return destInt;
                        return defaultValue;
                    }
                    valueStr = MyString.Slice(valueStr, 0, LengthPos);
                }
                // NumberStyles.Any in the current culture accepts a sign, surrounding whitespace,
                // group separators and currency symbols. So "1,234" parses to 1234 where the comma
                // is the group separator. A parse failure gives defaultValue.
                if (Int32.TryParse(valueStr, NumberStyles.Any, CultureInfo.CurrentCulture, out destInt))
                {
                    if (destInt != 0)
                        return destInt;
                    return defaultValue;
                }
                return defaultValue;
            }
            // A boxed float or double is truncated toward zero by the cast. Rounding first adds
            // 0.5, so 2.5 gives 3 and 2.4 gives 2.
            if (Value as float? != null)
            {
                if (Value as float? > Int32.MaxValue)
                {
                    return defaultValue;
                }
                else
                {
                    destInt = (int)((float)Value + (Rounding ? .5 : 0));
                    if (destInt != 0)
                        return destInt;
                    return defaultValue;
                }
            }
            if (Value as double? != null)
            {
                if (Value as double? > Int32.MaxValue)
                {
                    return defaultValue;
                }
                else
                {
                    destInt = (int)((double)Value + (Rounding ? .5 : 0));
                    if (destInt != 0)
                        return destInt;
                    return defaultValue;
                }
            }
            // Other IConvertible values, such as long, short or decimal, use ToInt32, which
            // ignores Rounding. Decimal 2.5 becomes 2 and 3.5 becomes 4, because Convert rounds
            // half to even. A long outside the int range throws OverflowException.
            var iProvider = Value as IConvertible;
            if (!object.Equals(iProvider, null))
            {
                destInt = iProvider.ToInt32(CultureInfo.CurrentCulture);
                if (destInt != 0)
                    return destInt;
                return defaultValue;
            }
            // Types without IConvertible fall to changeType. A null result gives defaultValue, and
            // any other result is unboxed as int, so it must come back as a boxed int.
            var newValue = changeType(typeof(int), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            destInt = (int)newValue;
            if (destInt != 0)
                return destInt;
            return defaultValue;
        }
        /// <summary>
        /// A boxed uint, a boxed int or an IConvertible producing 0 gives defaultValue, as in
        /// AsInt. A negative boxed int gives defaultValue rather than wrapping around, so -1 never
        /// becomes 4294967295.
        /// </summary>
        public static uint AsUInt(this object Value, uint defaultValue = 0,bool Rounding=false)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            uint result = defaultValue;
            var nullableValue = Value as uint?;
            if (nullableValue.HasValue)
            {
                result = nullableValue.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }
            var nullableIntValue = Value as int?;
            if (nullableIntValue.HasValue)
            {
                if (nullableIntValue.Value < 0)
                    return defaultValue;
                result = (uint)nullableIntValue.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }

            var strVal = Value as string;
            var isStrEmpty =strVal==null;
            if (isStrEmpty==false)
            {
                if (strVal.HasValue()==false)
                    return defaultValue;
            }
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }
            if (strVal != null)
            {
                var LengthPos = strVal.IndexOf('.');
                if (LengthPos >= 0)
                {
                    // With Rounding, dotted text goes through AsLong, which adds 0.5 and
                    // truncates, and the result must lie within 0 to UInt32.MaxValue; "2.5" gives
                    // 3. Without Rounding, the text is passed to MyString.Slice at the dot.
                    if (Rounding)
                    {
                        var sumVal = (long)Value.AsLong((long)defaultValue,Rounding);
                        if (sumVal > UInt32.MaxValue)
                        {
                            return defaultValue;
                        }
                        if (sumVal < 0)
                            return defaultValue;
                        result = (uint)sumVal;
                        if (result != 0)
                            return result;
                        return defaultValue;
                    }
                    strVal = MyString.Slice(strVal, 0, LengthPos);  
                }
                // uint.TryParse uses its default integer style, which rejects group separators, so
                // "1,000" gives defaultValue here even though AsInt would read it.
                if (uint.TryParse(strVal, out result))
                {
                    if (result != defaultValue)
                        return result;
                    return defaultValue;
                }
                return defaultValue;
            }
            var parseValue = Value as IConvertible;
            if (parseValue != null)
            {
                // ToUInt32 throws OverflowException for a negative or too large long or decimal
                // rather than returning defaultValue.
                result = parseValue.ToUInt32(CultureInfo.CurrentCulture);
                if (result != 0)
                    return result;
                return defaultValue;
            }
            var newValue = changeType(typeof(uint), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            result = (uint)newValue;
            if (result != 0)
                return result;
            return defaultValue;
        }
        /// <summary>
        /// 数据到字符串
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string AsString(this object Value, string defaultValue = "")
        {
            if (object.Equals(Value, null))
                return defaultValue;

            if (Value as DBNull!=null)
                return defaultValue;
            var strVal=Value as string;
            // An empty string gives defaultValue, but whitespace-only text is returned unchanged.
            if (strVal != null)
            {
                if (strVal != String.Empty)
                    return strVal;
                return defaultValue;
            }
            // A char sequence other than string, such as a char array or List<char>, is joined
            // into a string of its characters. ToString on those types would only give the type
            // name.
            var newEnumerable = Value as IEnumerable<char>;
            if (newEnumerable != null)
            {
                return new string(newEnumerable.ToArray());
            }
            var chars = Value as char[];
            if (chars != null)
            {
                return new string(chars);
            }
            // Everything else uses its own ToString, so numbers and dates are formatted by that
            // type's rules, mostly with the current culture.
            return Value.ToString();
        }
        /// <summary>
        /// Zero results give defaultValue, as in AsInt, so AsDecimal("0.00", 1) is 1. Checked in
        /// order: boxed decimal, boxed int, string parsed with NumberStyles.Any in the current
        /// culture, ICantToValueType, IConvertible.ToDecimal, then changeType.
        /// </summary>
        public static decimal AsDecimal(this object Value, decimal defaultValue = 0)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            decimal result = defaultValue;
            var valueDecimal = Value as decimal?;
            if (valueDecimal.HasValue)
            {
                result = valueDecimal.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }
            var valueInt = Value as int?;
            if (valueInt.HasValue)
            {
                result =valueInt.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }
            string valueStr = Value as string;
            if (valueStr != null)
            {
                if (string.IsNullOrEmpty(valueStr))
                {
                    return defaultValue;
                }
                if (decimal.TryParse(valueStr, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                {
                    if (result != 0)
                        return result;
                    return defaultValue;
                }
                return defaultValue;
            }
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }
            if (Value is IConvertible)
            {
                // ToDecimal throws OverflowException for a double that is NaN or outside the
                // decimal range.
                result = (Value as IConvertible).ToDecimal(CultureInfo.CurrentCulture);
                if (result != 0)
                    return result;
                return defaultValue;
            }
            var newValue = changeType(typeof(decimal), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            result = (decimal)newValue;
            if (result != 0)
                return result;
            return defaultValue;
        }

        /// <summary>
        /// Follows the same zero-means-default rule. Checked in order: boxed long, boxed int, empty
        /// string, ICantToValueType, string parsing, IConvertible.ToInt64, then changeType.
        /// </summary>
        public static long AsLong(this object Value, long defaultValue = 0,
            bool Rounding = false)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            long result = defaultValue;
            var valueNullLong = Value as long?;
            if (valueNullLong.HasValue)
            {
                result = valueNullLong.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }
            var valueNullInt = Value as int?;
            if (valueNullInt.HasValue)
            {
                result = valueNullInt.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }
            string valueStr = Value as string;
            if (valueStr != null)
            {
                if (valueStr.Length == 0)
                    return defaultValue;
            }
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }
            if (valueStr != null)
            {
                var LengthPos = valueStr.IndexOf('.');
                if (LengthPos >= 0)
                {
                    if (Rounding)
                    {
                        // With Rounding, dotted text is read by AsDecimal, 0.5 is added and the
                        // cast truncates. "2.5" becomes 3.0 and then 3, while "2.4" becomes 2.9
                        // and then 2. Sums beyond the long range give defaultValue.
                        var sumVal = (decimal)valueStr.AsDecimal((decimal)defaultValue) + (Rounding ? .5m : .1m);
                        if (sumVal > Int64.MaxValue)
                        {
                            return defaultValue;
                        }
                        if (sumVal < Int64.MinValue)
                        {
                            return defaultValue;
                        }
                        result = (long)sumVal;
                        if (result != 0)
                            return result;
                        return defaultValue;
                    }
                    // Without Rounding, the text is passed to MyString.Slice at the dot's position
                    // before Int64.TryParse reads it.
                    valueStr = MyString.Slice(valueStr, 0, LengthPos);
                }
                if (Int64.TryParse(valueStr, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                {
                    if (result != 0)
                        return result;
                    return defaultValue;
                }
                return defaultValue;
            }
            if (Value is IConvertible)
            {
                // ToInt64 on a double or decimal rounds half to even, so 2.5 gives 2, and the
                // Rounding flag has no effect on this path.
                result = (Value as IConvertible).ToInt64(CultureInfo.CurrentCulture);
                if (result != 0)
                    return result;
                return defaultValue;
            }
            var newValue = changeType(typeof(long), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            result = (long)newValue;
            if (result != 0)
                return result;
            return defaultValue;
        }

        /// <summary>
        /// Zero, NaN and both infinities give defaultValue.
        /// </summary>
        public static float AsFloat(this object Value, float defaultValue = 0)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;

            float result = defaultValue;
            var valueNullable = Value as float?;
            if (valueNullable.HasValue)
            {
                result = valueNullable.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }
            string valueStr = Value as string;
            if (valueStr != null)
            {
                if (valueStr.Length == 0)
                    return defaultValue;
            }
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }

            // A value that is not a string is first turned into text with AsString and then
            // parsed, so a boxed double 1.25 becomes 1.25f. Both steps use the current culture, so
            // the decimal separator stays consistent. NumberStyles.Any also accepts exponents,
            // reading "1e3" as 1000.
            if (Single.TryParse(valueStr ?? Value.AsString(), NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            {

                if (Single.IsNaN(result) || Single.IsNegativeInfinity(result) ||
                    Single.IsPositiveInfinity(result) || Single.IsInfinity(result))
                {
                    return defaultValue;
                }
                if (result != 0)
                    return result;
                return defaultValue;
            }
            // Only values whose text fails to parse reach changeType, and its result is unboxed as
            // float.
            var newValue = changeType(typeof(float), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            result = (float)newValue;
            if (result != 0)
                return result;
            return defaultValue;

        }

        /// <summary>
        /// Zero results give defaultValue. Unlike AsFloat, values other than a boxed double or a
        /// string skip parsing and go straight to changeType, whose result is then unboxed as
        /// double.
        /// </summary>
        public static double AsDouble(this object Value, double defaultValue = 0)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            double result = defaultValue;
            var valueNullable = Value as double?;
            if (valueNullable.HasValue)
            {
                result = valueNullable.Value;
                if (result != 0)
                    return result;
                return defaultValue;
            }
            string valueStr = Value as string;
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }
            if (valueStr != null)
            {
                // NaN, either infinity and any parse failure all give defaultValue.
                // NumberStyles.Any accepts exponent notation such as "1e-3".
                if (Double.TryParse(valueStr, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                {

                    if (Double.IsNaN(result)
                        || Double.IsNegativeInfinity(result) || Double.IsPositiveInfinity(result) || Double.IsInfinity(result))
                    {
                        return defaultValue;
                    }
                    if (result != 0)
                        return result;
                    return defaultValue;
                }
                return defaultValue;
            }
            var newValue = changeType(typeof(double), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            result = (double)newValue;
            if (result != 0)
                return result;
            return defaultValue;
        }

        /// <summary>
        /// DateTime.MinValue plays the part that zero plays in the numeric converters and gives
        /// defaultValue. A boxed TimeSpan is formatted and parsed again as a time of day, so
        /// 08:30:00 becomes today at 08:30.
        /// </summary>
        public static DateTime AsDateTime(this object Value, DateTime defaultValue = new DateTime())
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            var valueNullable = Value as DateTime?;
            if (valueNullable.HasValue)
            {
                if (valueNullable.Value != DateTime.MinValue)
                {
                    return valueNullable.Value;
                }
                else
                {
                    return defaultValue;
                }
            }
            var valueNullableTimeSpan = Value as TimeSpan?;
            if (valueNullableTimeSpan.HasValue)
                return DateTime.Parse(valueNullableTimeSpan.Value.ToString());
            var destDate = defaultValue;
            var str = Value as string;
            if (str == null)
            {
                if (Value is IConvertible)
                {
                    // Non-string IConvertible values use ToDateTime, which throws
                    // InvalidCastException for numbers. A converted MinValue fails HasValue and
                    // gives defaultValue.
                    destDate = (Value as IConvertible).ToDateTime(CultureInfo.CurrentCulture);
                    return destDate.HasValue() ? destDate : defaultValue;
                }
                else if (Value as ICantToValueType != null)
                {
                    GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
                }
            }
            else
            {
                // Text is trimmed first. 今天/Today, 现在/Now, 昨天/Yestoday and 明天/Tomorrow, with the
                // English words matched through MyString.Is, map to dates relative to the local
                // clock. 年初 and 月初 give midnight on the first day of the current year or month.
                str = str.Trim();
                if (str.HasValue() == false)
                    return defaultValue;
                if (str == "今天" || MyString.Is(str, "Today"))
                {
                    return DateTime.Today;
                }
                if (str == "现在" || MyString.Is(str, "Now"))
                {
                    return DateTime.Now;
                }
                if (str == "昨天" || MyString.Is(str, "Yestoday"))
                {
                    return DateTime.Today.AddDays(-1);
                }
                if (str == "明天" || MyString.Is(str, "Tomorrow"))
                {
                    return DateTime.Today.AddDays(1);
                }
                if (str == "年初")
                {
                    return new DateTime(DateTime.Today.Year, 1, 1);
                }
                if (str == "月初")
                {
                    return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                }
                // Text made only of zeros, dashes, colons and inner spaces counts as empty. For
                // "0000-00-00 00:00:00", removing those characters leaves a single space, which
                // trims to nothing, so defaultValue is returned.
                if (str.Replace("0", "").Replace("-", "").Replace(":", "").Trim().Length == 0)
                {
                    return defaultValue;
                }
                // 日 closes the date and 分 or 秒 the time, so no separator may be left at the end.
                str = str.Replace("年", "-").Replace("月", "-").Replace("日", " ").Replace("点", ":").Replace("时", ":").Replace("分", ":").Replace("秒", ":").Trim().TrimEnd('-', ':');
                // Chinese unit text such as "3点4分" has become "3:4" by now. A single colon means
                // hours and minutes only, so ":00" is added to give "3:4:00", and
                // DateTime.TryParse then fills in today's date.
                if (str.Count(o => o == ':') == 1)
                {
                    str = str + ":00";
                }
                // TryParse follows the current culture, so the day and month order of numeric
                // dates depends on it. A failure gives defaultValue.
                if (DateTime.TryParse(str, out destDate))
                {
                    return destDate;
                }
                return defaultValue;
            }
            // Only values that are neither strings nor IConvertible reach changeType, and a
            // MinValue result again gives defaultValue.
            var newValue = changeType(typeof(DateTime), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            destDate = (DateTime)newValue;
            if (destDate != DateTime.MinValue)
                return destDate;
            return defaultValue;
        }

        public static TimeSpan AsTimeSpan(this object Value, TimeSpan defaultValue = new TimeSpan())
        {
            // HasValue is false for null, DBNull and empty strings, so these give defaultValue
            // before any parsing.
            if (Value.HasValue() == false)
                return defaultValue;
            var valueNullable = Value as TimeSpan?;
            if (valueNullable.HasValue)
            {
                return valueNullable.Value;
            }
            TimeSpan result = defaultValue;

            // Values are turned into text with AsString and read by TimeSpan.TryParse. "1:30" is 1
            // hour 30 minutes, a bare "2" is 2 days, and "1.02:03:04" is 1 day, 2 hours, 3 minutes
            // and 4 seconds. Unreadable text gives defaultValue.
            if (TimeSpan.TryParse(Value.AsString(), out result))
            {
                return result;
            }
            return defaultValue;

        }

        /// <summary>
        /// 判断值是否有意义
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static bool HasValue<T>(this T Value)
        {
            if (object.Equals(Value, null))
                return false;
            if (object.Equals(Value, DBNull.Value))
                return false;

            // The result depends on the static type T, not on the runtime type. An int 0 has no
            // value, but the same 0 passed as object does, because object's default is null and
            // boxed numbers then fall through to the final true.
            Type type = typeof(T);
            // A nullable is judged by the default of its underlying type, so a non-null int?
            // holding 0 has no value.
            if (ValueProc.IsNullableType(type))
            {
                type = Nullable.GetUnderlyingType(type);
                var defValue = GetDefaultValue(type);
                if (type.IsEnum == false && (object.Equals(Value, defValue) || Value.Equals(defValue)))
                    return false;
            }
            else if (type.IsEnum == false && (object.Equals(Value, default(T)) || Value.Equals(default(T))))
                return false;
            // Enums have a value only when their numeric value is non-zero.
            if (type.IsEnum)
            {
                return 0 != Convert.ToInt32(Value);
            }
            // Among reference types, strings need at least one character, collections need a Count
            // above zero, and other sequences need at least one element, which is checked by
            // starting an enumeration.
            if (type.IsClass)
            {
                var str = Value as string;
                if (str != null)
                {
                    return string.IsNullOrEmpty(str) == false;
                }
                var collection = Value as ICollection;
                if (collection != null)
                {
                    return collection.Count > 0;
                }
                var enm = Value as IEnumerable;
                if (enm != null)
                {
                    var enmt = enm.GetEnumerator();
                    if (enmt.MoveNext())
                        return true;
                    return false;
                }
            }
            TypeCode code = Type.GetTypeCode(type);
            // Besides 0, float and double treat NaN, their own MinValue and both infinities as no
            // value.
            if (code == TypeCode.Single)
            {
                var fTest = Value as float?;
                if (fTest.HasValue == false)
                    return false;
                if (Single.IsNaN(fTest.Value) || fTest.Value == Single.MinValue
                    || fTest.Value == Single.NegativeInfinity || fTest.Value == Single.PositiveInfinity)
                {
                    return false;
                }
                return true;
            }
            if (code == TypeCode.Double)
            {
                var dTest = Value as double?;

                if (dTest.HasValue == false)
                    return false;

                if (Double.IsNaN(dTest.Value) || dTest.Value == Double.MinValue
                    || dTest.Value == Double.NegativeInfinity || dTest.Value == Double.PositiveInfinity)
                {
                    return false;
                }
                return true;
            }
            if (code == TypeCode.Decimal)
            {
                var decimalTest = Value as decimal?;
                if (decimalTest.HasValue == false)
                    return false;
                // Decimal treats -1 as no value, so -1m reports false while -2m reports true.
                if (decimalTest.Value == Decimal.MinusOne)
                {
                    return false;
                }
                return true;
            }
            // DateTime and MyDate treat DateTime.MinValue as no value, and TimeSpan treats a zero
            // length as no value.
            if (code == TypeCode.DateTime)
            {
                var dateTimeTest = Value as DateTime?;
                if (dateTimeTest.HasValue == false)
                    return false;
                if (dateTimeTest.Value == DateTime.MinValue)
                {
                    return false;
                }
                return true;
            }
            if (type.FullName == "System.TimeSpan")
            {
                var timeTest = Value as TimeSpan?;
                if (timeTest.HasValue == false)
                    return false;
                if (timeTest.Value.TotalMilliseconds == 0)
                {
                    return false;
                }
                return true;
            }
            if (type.FullName == "MyCmn.MyDate")
            {
                var dateTest = Value as MyDate?;
                if (dateTest.HasValue == false)
                    return false;
                if (dateTest.Value == DateTime.MinValue)
                {
                    return false;
                }
                return true;
            }
            // Any other value that is not its type's default counts as having a value.
            return true;
        }
        /// <summary>
        /// 把字符串转换成Guid
        /// </summary>
        /// <param name="guidValue"></param>
        /// <returns></returns>
        public static Guid AsGuid(this string guidValue)
        {
            if (guidValue.HasValue() == false)
                return Guid.Empty;
            // Text the Guid constructor rejects, such as "abc", gives Guid.Empty instead of an
            // exception.
            try
            {
                return new Guid(guidValue);
            }
            catch
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// A boxed byte is used directly. Everything else goes through AsInt with the same
        /// defaultValue and Rounding and must land in 0 to 255. So "300" and -1 give defaultValue,
        /// and "2.6" with Rounding gives 3. A zero result gives defaultValue, as in AsInt.
        /// </summary>
        public static byte AsByte(this object Value, byte defaultValue = 0, bool Rounding = false)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            byte result = defaultValue;
            var nullableByte = Value as byte?;
            if (nullableByte.HasValue)
            {
                result = nullableByte.Value;
                if (result == 0)
                    return defaultValue;
                return result;
            }
            var destInt = Value.AsInt(defaultValue, Rounding);
            if (destInt > 255)
                return defaultValue;
            if (destInt < 0)
                return defaultValue;
            return (byte)destInt;
        }

        /// <summary>
        /// Zero results give defaultValue. A boxed short is used directly, and a boxed int must fit
        /// the short range, so 40000 gives defaultValue rather than wrapping. Strings follow
        /// AsInt's dot handling, then IConvertible.ToInt16 and changeType are tried.
        /// </summary>
        public static short AsShortInt(this object Value, short defaultValue = 0, bool Rounding = false)
        {
            if (ValueProc.IsDBNull(Value))
                return defaultValue;
            short result = defaultValue;
            var nullableShortInt = Value as short?;
            if (nullableShortInt.HasValue)
            {
                result = nullableShortInt.Value;
                if (result == 0)
                    return defaultValue;
                return result;
            }
            var nullableInt = Value as int?;
            if (nullableInt.HasValue)
            {
                if (nullableInt.Value > short.MaxValue || nullableInt.Value < short.MinValue)
                {
                    return defaultValue;
                }
                result = (short)nullableInt.Value;
                if (result == 0)
                    return defaultValue;
                return result;
            }
            string valueStr = Value as string;
            if (valueStr != null)
            {
                if (valueStr.HasValue() == false)
                    return defaultValue;
            }
            if (Value as ICantToValueType != null)
            {
                GodError.Check(true, "检测到要将不可转换为值类型(ICantToValueType)的对象转换为值类型,请检查代码!");
            }
            if (valueStr != null)
            {
                var LengthPos = valueStr.IndexOf('.');
                if (LengthPos >= 0)
                {
                    // With Rounding, dotted text is rounded half away from zero by AsInt and then
                    // checked against the short range, so "2.5" gives 3.
                    if (Rounding)
                    {
                        var sumVal = (int)Value.AsInt(defaultValue, Rounding);
                        if (sumVal > Int16.MaxValue)
                            return defaultValue;
                        if (sumVal < Int16.MinValue)
                            return defaultValue;
                        result = (short)sumVal;
                        if (result == 0)
                            return defaultValue;
                        return result;
                    }
                    valueStr = MyString.Slice(valueStr, 0, LengthPos);
                }
                // Int16.TryParse fails for text outside the short range, which then gives
                // defaultValue.
                if (Int16.TryParse(valueStr, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                {
                    if (result == 0)
                        return defaultValue;
                    return result;
                }
                return defaultValue;
            }
            var pConvered = Value as IConvertible;
            if (pConvered != null)
            {
                // ToInt16 throws OverflowException for a long or decimal outside the short range.
                result = pConvered.ToInt16(CultureInfo.CurrentCulture);
                if (result == 0)
                    return defaultValue;
                return result;
            }
            var newValue = changeType(typeof(short), Value, null);
            if (ValueProc.IsDBNull(newValue))
                return defaultValue;
            result = (short)newValue;
            if (result == 0)
                return defaultValue;
            return result;
        }


        /// <summary>
        /// 返回从dataType开始后一个Type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="BaseName">可为空,返回默认开始的类型</param>
        /// <returns></returns>
        public static Type getGenericType(this Type type, string BaseName = null)
        {
            if (type == null)
                return null;
            // Walks from type through its base classes until a generic type turns up. Without
            // BaseName the first one found is returned. With BaseName only a type whose Name
            // matches is returned, including its backtick arity, as in "Dictionary`2". Interfaces
            // are not searched, and stepping past Object ends the walk with null. For class Foo :
            // Dictionary<string,int>, Foo is not generic, so its base Dictionary<string,int> is
            // returned.
            if (type.IsGenericType)
            {
                if (BaseName.HasValue())
                {
                    if (type.Name == BaseName)
                    {
                        return type;
                    }
                    else
                    {
                        return getGenericType(type.BaseType, BaseName);
                    }
                }
                return type;
            }
            return getGenericType(type.BaseType, BaseName);
        }

        /// <summary>
        /// 当前的类型是否直接IEnm
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsIEnm(this Type type)
        {
            // GetInterface by full name also finds the interface when it comes through a base
            // class or another interface.
            return type.GetInterface("MyCmn.IEnm") != null;
        }

        public static object GetDefaultValue(this Type type)
        {
            // Classes give null. An enum gives a boxed int 0, not a value of the enum type. Other
            // value types, and interfaces (which are not classes), get default(T) by calling
            // Get_DefaultValue through reflection, for example 0 for int and DateTime.MinValue for
            // DateTime.
            if (type.IsClass)
                return null;
            if (type.IsEnum)
                return 0;
            return typeof(ValueProc)
                .GetMethod("Get_DefaultValue", BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(new Type[] { type })
                .Invoke(null, null);
        }
        /// <summary>
        /// GetDefaultValue finds this method by name with NonPublic and Static binding flags.
        /// Renaming it, or changing its visibility or static modifier, breaks that lookup.
        /// </summary>
        private static T Get_DefaultValue<T>()
        {
            return default(T);
        }

        /// <summary>
        /// 创建某一类型的实例，指定该类型属于哪一个程序集中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type">目标程序集中的类型</param>
        /// <returns></returns>
        public static T CreateInstanceAs<T>(this Type type)
        {
            // Creates the type through its own assembly by full name, which needs a public
            // parameterless constructor. The result is cast to T, so T may be a base class or
            // interface of type.
            return (T)type.Assembly.CreateInstance(type.FullName);
        }

        /// <summary>
        /// 把值转换为指定的类型.若目标值为空则返回默认值.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T AsType<T>(this object value)
        {
            return As<T>(value);
        }


        /// <summary>
        /// 转换值到指定类型。能转换的任何情况下都转换。不愿转换的类型都赋0值返回。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T As<T>(this object value)
        {
            // Casts AsType's result to T. Null and DBNull give T's default, so As<int>(null) is 0
            // and As<string>(DBNull.Value) is null.
            var retType = typeof(T);
            var retValue = AsType(retType, value);
            if (retValue == null && retType.IsEnum)
                return (T)((object)0);
            return (T)retValue;
        }

        /// <summary>
        /// 转换值为指定类型。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="defaultValue">参数为类时可以是default(T)</param>
        /// <returns></returns>
        public static T As<T>(object value, T defaultValue)
        {
            // defaultValue only replaces a null conversion result, which in practice means a class
            // target given null or DBNull. As<string>("", "x") stays "" because a string is
            // returned unchanged for a string target.
            var retValue = AsType(typeof(T), value);
            if (retValue == null)
                return defaultValue;
            return (T)retValue;
        }

        /// <summary>
        /// 转换为日期类型
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static MyDate AsMyDate(this object Value)
        {
            // AsDateTime falls back to MyDate.MinValue, so empty or unreadable input wraps that
            // value.
            return new MyDate(Value.AsDateTime(MyDate.MinValue));
        }
        /// <summary>
        /// 转换为日期类型
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static MyDate AsMyDate(this object Value, MyDate defaultValue)
        {
            return new MyDate(Value.AsDateTime(defaultValue));
        }

        /// <summary>
        /// 事件:深度拷贝到类实例
        /// </summary>
        public static event Func<object, PropertyInfo, object> OnGetPropertyValue = null;
        /// <summary>
        /// Once anything subscribes to one of these static events, it replaces the matching
        /// reflective call in GetMyValue, SetMyValue or Invoke for every caller in the process. The
        /// set hooks receive the value after AsType conversion. When a Func hook has several
        /// subscribers, the caller gets the last one's return value.
        /// </summary>
        public static event Action<object, PropertyInfo, object> OnSetPropertyValue = null;
        public static event Func<object, FieldInfo, object> OnGetFieldValue = null;
        public static event Action<object, FieldInfo, object> OnSetFieldValue = null;
        public static event Func<object, MethodInfo, object[], object> OnInvoke = null;

        /// <summary>
        /// 返回字段或属性值
        /// </summary>
        /// <param name="property"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static object GetMyValue(this PropertyInfo property, object obj)
        {
            if (property == null)
                return null;
            if (property.CanRead == false)
                return null;
            // A null property, or one with no getter, gives null without touching obj.
            if (OnGetPropertyValue == null)
            {
                return property.GetValue(obj, null);
            }
            return OnGetPropertyValue(obj, property);
        }

        /// <summary>
        /// 设置字段或属性值
        /// </summary>
        /// <param name="property"></param>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetMyValue(this PropertyInfo property, object obj, object value)
        {
            if (property == null)
                return;
            // Properties without a setter are skipped silently. value is converted to the property
            // type with AsType first, so setting an int property to "12" stores 12 and setting it
            // to "abc" stores 0.
            if (property.CanWrite == false)
                return;
            value = ValueProc.AsType(property.PropertyType, value);
            if (OnSetPropertyValue == null)
            {
                property.SetValue(obj, value, null);
            }
            else
                OnSetPropertyValue(obj, property, value);
        }

        public static object GetMyValue(this FieldInfo property, object obj)
        {
            // A null obj gives null before any reflection runs, so static fields cannot be read
            // through this method.
            if (object.Equals(obj, null))
                return null;
            if (property == null)
                return null;
            if (OnGetFieldValue == null)
            {
                return property.GetValue(obj);
            }
            return OnGetFieldValue(obj, property);
        }


        public static void SetMyValue(this FieldInfo property, object obj, object value)
        {
            // A null obj makes this a no-op, so static fields are never set here. Both paths
            // receive the value already converted to the field type by AsType.
            if (object.Equals(obj, null))
                return;
            if (property == null)
                return;
            if (OnSetFieldValue == null)
            {
                property.SetValue(obj, ValueProc.AsType(property.FieldType, value));
            }
            else
                OnSetFieldValue(obj, property, ValueProc.AsType(property.FieldType, value));
        }

        public static object Invoke(this MethodInfo method, object obj, object[] arguments)
        {
            // A null obj returns null without invoking, so static methods cannot be called through
            // this wrapper. Exceptions thrown by the invoked method reach the caller wrapped in
            // TargetInvocationException by MethodInfo.Invoke.
            if (object.Equals(obj, null))
                return null;
            if (method == null)
                return null;
            if (OnInvoke == null)
            {
                return method.Invoke(obj, arguments);
            }
            return OnInvoke(obj, method, arguments);
        }

        public static bool AssertTrue(this bool TrueCondition, string ErrorMsg)
        {
            // Returns true when the condition holds, so the call can be chained; otherwise it
            // throws GodError carrying ErrorMsg.
            if (TrueCondition)
                return TrueCondition;
            throw new MyCmn.GodError(ErrorMsg);
        }

        /// <summary>
        /// 按顺序调用函数,直到发现一个不为空的结果就返回该结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="R"></typeparam>
        /// <param name="obj"></param>
        /// <param name="funcs"></param>
        /// <returns></returns>
        public static R Switch<T, R>(this T obj, params Func<T, R>[] funcs) where R : class
        {
            // A null array throws GodError. An empty array, or functions that all return null,
            // give null. Functions after the first non-null result are never called.
            if (funcs == null)
                throw new MyCmn.GodError("参数不能为空");
            R val = null;
            foreach (var func in funcs)
            {
                val = func(obj);
                if (val != null)
                {
                    return val;
                }
            }
            return val;
        }

        /// <summary>
        /// 释放控件中所有绑定的事件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="EventName"></param>
        public static void ClearAllEvent(object obj, string EventName)
        {
            Type t;
            t = obj.GetType();
            Type t0 = t;
            FieldInfo field = null;
            // Handles field-like events, whose delegate lives in a non-public instance field named
            // like the event. The object's type and its base classes are searched for that field,
            // stopping at Object. When no such field exists or no handler is attached, nothing
            // happens.
            while (true)
            {
                if (t0 == typeof(Object))
                    break;
                field = t0.GetField(EventName,
                       BindingFlags.NonPublic | BindingFlags.Instance |
                       BindingFlags.GetField);
                if (field != null)
                    break;
                t0 = t0.BaseType;
            }
            if (field == null)
                return;
            object obj2 = field.GetValue(obj);
            if (obj2 == null)
                return;
            // The invocation list is read once into an array. Each handler is then detached
            // through the event's remove accessor on the class that declares the field, so any
            // custom remove logic runs.
            Delegate[] ds = ((Delegate)obj2).GetInvocationList();
            foreach (var d in ds)
            {
                t0.GetEvent(EventName).RemoveEventHandler(obj, d);
            }
        }

        /// <summary>
        /// 返回第index处的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Source"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        public static T GetOrDefault<T>(this IEnumerable<T> Source, int Index)
        {
            // Count() walks the whole sequence when it is not a collection, and ElementAt walks it
            // again up to Index. An Index at or past the end gives default(T).
            if (Index < Source.Count())
            {
                return Source.ElementAt(Index);
            }
            return default(T);
        }

        /// <summary>
        /// 确保长度为Length的数据集
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Source"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static List<T> Patch2Length<T>(this IEnumerable<T> Source, int Length = 0, T DefaultValue = default(T))
        {
            // Always returns a new list copied from Source, or an empty one for null, padded at
            // the end with DefaultValue up to Length. Longer lists come back whole, not cut. [1,
            // 2] with Length 4 and DefaultValue 0 gives [1, 2, 0, 0].
            List<T> resultList = null;
            if (Source == null)
            {
                resultList = new List<T>();
            }
            else
            {
                resultList = Source.ToList();
            }
            if (resultList.Count >= Length)
                return resultList;
            for (int i = resultList.Count; i < Length; i++)
            {
                resultList.Add(DefaultValue);
            }
            return resultList;
        }

        public static R HasValue<T, R>(this T Value, Func<T, R> HasValueFunc)
        {
            // HasValueFunc runs only when Value passes HasValue. Otherwise, or when HasValueFunc
            // is null, default(R) is returned.
            if (Value.HasValue())
            {
                if (HasValueFunc != null)
                    return HasValueFunc(Value);
            }
            return default(R);
        }
        public static R HasValue<T, R>(this T Value, Func<T, R> HasValueFunc, Func<R> NoValueFunc)
        {
            // Exactly one of the two functions runs, chosen by HasValue. A null function for the
            // chosen branch gives default(R).
            if (Value.HasValue())
            {
                if (HasValueFunc != null)
                    return HasValueFunc(Value);
            }
            else
            {
                if (NoValueFunc != null)
                    return NoValueFunc();
            }
            return default(R);
        }

        public static bool IsDBNull<T>(this T Value)
        {
            // For a non-nullable value type T neither test can be true, so such values are never
            // reported as DBNull.
            if (object.Equals(Value, null))
                return true;
            if (object.Equals(Value, DBNull.Value))
                return true;
            return false;
        }

        /// <summary>
        /// 判断当前集合是否有数据
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        public static bool HasData(this ICollection collection)
        {
            if (object.Equals(collection, null))
                return false;
            return collection.Count > 0;
        }

        /// <summary>
        /// 判断当前集合是否有数据
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool HasData(this IListSource source)
        {
            if (source == null)
                return false;
            // The IList from GetList is an ICollection, so its Count decides. A null list counts
            // as having no data.
            var list = source.GetList();
            if (list == null)
                return false;
            return list.HasData();
        }

        /// <summary>
        /// 返回是否在某区间
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="startValue"></param>
        /// <param name="endValue"></param>
        /// <returns></returns>
        public static bool Between<T>(this T value, T startValue, T endValue) where T : IComparable
        {
            // Both ends are inclusive, so 5.Between(1, 5) is true and 6.Between(1, 5) is false. A
            // null value or bound gives false, and a startValue above endValue makes every value
            // fail.
            if (Object.Equals(value, null))
                return false;
            if (Object.Equals(startValue, null))
                return false;
            if (Object.Equals(endValue, null))
                return false;
            if (value.CompareTo(startValue) < 0)
                return false;
            if (value.CompareTo(endValue) > 0)
                return false;
            return true;
        }

        public static T GetValueOrDefault<T>(this Nullable<T> value) where T : struct
        {
            // Nullable<T> has an instance GetValueOrDefault that gives the same result, and
            // instance methods win over extensions. x.GetValueOrDefault() therefore never reaches
            // this method; only the static call ValueProc.GetValueOrDefault(x) does.
            if (value.HasValue)
                return value.Value;
            return default(T);
        }

        public static R GetOrDefault<T, R>(this IDictionary<T, R> theDict, T one)
        {
            if (theDict == null)
                return default(R);
            // ContainsKey before the indexer avoids KeyNotFoundException. A null dictionary or a
            // missing key gives default(R).
            if (theDict.ContainsKey(one) == false)
                return default(R);
            return theDict[one];
        }
        public static R GetOrDefault<T, R>(this IDictionary<T, R> theDict, Func<T, bool> func)
        {
            if (theDict == null)
                return default(R);
            object retVal = null;
            // Returns the value of the first entry, in the dictionary's enumeration order, whose
            // key satisfies func; Any stops at that entry. With no match the result is default(R).
            if (theDict.Any(o =>
            {
                if (func(o.Key))
                {
                    retVal = o.Value;
                    return true;
                }
                return false;
            }))
            {
                return (R)retVal;
            }
            return default(R);
        }

        public static bool StartWithEx(this byte[] Source, params byte[] Item)
        {
            // True when Source begins with the bytes of Item. A null Item gives false, an empty
            // Item gives true, and an Item longer than Source gives false. {1,2,3} starts with
            // (1,2) but not with (2,3).
            if (Item == null)
                return false;
            if (Source.Length < Item.Length)
                return false;
            for (int i = 0; i < Item.Length; i++)
            {
                if (Source.ElementAt(i) != Item[i])
                {
                    return false;
                }
            }
            return true;
        }
        public static bool IsConfigJsCssCompressed()
        {
            // With no HTTP context the result is true. Inside a request, the web.config for the
            // application path is opened on every call, and the result is the debug flag of the
            // system.web compilation section.
            if (HttpContext.Current == null)
                return true;

            Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);

            System.Web.Configuration.SystemWebSectionGroup systemWebGroup =
                              (System.Web.Configuration.SystemWebSectionGroup)config.GetSectionGroup("system.web");

            return systemWebGroup.Compilation.Debug;
        }
        /// <summary>
        ///  通过后缀名获取对应的mime类型
        /// </summary>
        /// <param name="strSuffix">后缀名</param>
        /// <returns></returns>
        public static string GetContentType(string strSuffix)
        {
            // Reads the "Content Type" value under HKEY_LOCAL_MACHINE\SOFTWARE\Classes\ followed
            // by the suffix. Windows registers extension keys with a leading dot, so strSuffix
            // must look like ".png". A missing key, a missing value or any exception, such as
            // denied registry access, gives an empty string.
            string contentType = string.Empty;
            try
            {
                Microsoft.Win32.RegistryKey Regkey = Microsoft.Win32.Registry.LocalMachine;
                Regkey = Regkey.OpenSubKey(@"SOFTWARE\Classes\" + strSuffix);
                if (Regkey != null)
                {
                    contentType = Regkey.GetValue("Content Type", "").ToString();
                    Regkey.Close();
                }
            }
            catch { }

            return contentType;
        }
        public static Map<object> ToDictionary(this NameValueCollection NameValueCollectionAsDataSource)
        {
            // Gives the same result as ToDictionary<object>, so each value is the collection's
            // string for that key.
            return ValueProc.ToDictionary<object>(NameValueCollectionAsDataSource);
        }

        public static StringDict ToStringDict(this NameValueCollection NameValueCollectionAsDataSource)
        {
            var dict = new StringDict();
            // AllKeys can hold null for values added without a name, and those are skipped. The
            // indexer joins all values of a key with commas, so a key added twice with "1" and "2"
            // yields "1,2".
            foreach (var key in NameValueCollectionAsDataSource.AllKeys)
            {
                if (key == null)
                    continue;
                dict.Add(key, NameValueCollectionAsDataSource[key]);
            }
            return dict;
        }

        public static Map<T> ToDictionary<T>(this NameValueCollection NameValueCollectionAsDataSource)
        {
            var dict = new Map<T>();
            // Each string value is cast to T through object, so T must be string or object, or the
            // cast throws InvalidCastException. Unlike ToStringDict, a null key is passed on to
            // Map.Add.
            foreach (var key in NameValueCollectionAsDataSource.AllKeys)
            {
                dict.Add(key, (T)(object)NameValueCollectionAsDataSource[key]);
            }
            return dict;
        }

        public static Dictionary<TKey, TValue> MapToDictionary<TM, TKey, TValue>(this IEnumerable<TM> Source, Func<TM, TKey> keyFunc, Func<TM, TValue> valFunc)
        {

            Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
            // Null items are skipped. The rest go through Dictionary.Add, so two items with the
            // same key make it throw ArgumentException.
            foreach (var one in Source)
            {
                if (one == null)
                    continue;
                dict.Add(keyFunc(one), valFunc(one));
            }
            return dict;

        }

        /// <summary>
        /// 两个数组相等(比较每一个元素是否相等)此关系内存不关系
        /// </summary>
        /// <param name="First"></param>
        /// <param name="Second"></param>
        /// <returns></returns>
        public static bool ArrayIsEqual(this Array First, Array Second)
        {
            // Two nulls are equal and one null is not. After that the lengths must match, and
            // elements are compared pairwise with Equals on the boxed values, so arrays holding
            // int 1 and long 1 are not equal.
            if ((First == null) && (Second == null))
                return true;
            if ((First == null) || (Second == null))
                return false;
            var fLength = First.Length;
            if (fLength != Second.Length)
                return false;
            for (int i = 0; i < fLength; i++)
            {
                if (First.GetValue(i).Equals(Second.GetValue(i)) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 创建文件如果所在目录不存在,则先创建目录,返回文件原先是否已存在
        /// </summary>
        /// <param name="fileInfo"></param>
        public static bool Touch(this FileInfo fileInfo)
        {
            // An existing file is left untouched, timestamps included, and true is returned.
            // Otherwise the missing directory chain is created, an empty file is created and
            // closed at once, and false is returned. Exists reflects the FileInfo's cached state,
            // so it is only as fresh as that object's last refresh.
            if (fileInfo.Exists)
                return true;
            if (fileInfo.Directory.Exists == false)
            {
                fileInfo.Directory.Create();
            }
            using (var stream = fileInfo.Create())
            {
                stream.Close();
            }
            return false;
        }
        /// <summary>
        /// Enums are handled first, then null and DBNull, then values already of the target class.
        /// A TypeCode switch then sends the value to the AsXxx converters, and changeType handles
        /// everything else.
        /// </summary>
        public static object AsType(Type retType, object value)
        {
            // Empty text gives a boxed int 0. Other text goes to Enum.Parse, which accepts member
            // names with exact case, numeric text such as "2" and comma-joined flag names. It
            // throws ArgumentException for an unknown name.
            if (retType.IsEnum)
            {
                var val = value.AsString("");
                if (string.IsNullOrEmpty(val))
                    return 0;
                return Enum.Parse(retType, val);
            }
            // Null and DBNull give the target's default: null for classes and default(T) for value
            // types.
            if (value.IsDBNull())
            {
                return retType.GetDefaultValue();
            }
            // A value whose runtime type equals the target class, or derives from it, is returned
            // as the same instance.
            if (retType.IsClass)
            {
                var valueType = value.GetType();
                if (retType.IsClass || retType.IsValueType)
                {
                    if (valueType == retType)
                        return value;
                    if (valueType.IsSubclassOf(retType))
                        return value;
                }
                else if (retType.IsInterface)
                {
                    if (valueType.GetInterface(retType.FullName, false) != null)
                    {
                        return value;
                    }
                }

            }
            {
                // The converters run with their built-in defaults, so zero, empty or unreadable
                // input becomes 0, false, "" or DateTime.MinValue.
                switch (Type.GetTypeCode(retType))
                {
                    case TypeCode.Boolean:
                        return value.AsBool();
                    case TypeCode.Byte:
                        // Byte and SByte go through AsShortInt and then Convert, which throws
                        // OverflowException outside their range, so "300" raises an exception
                        // instead of giving 0.
                        return Convert.ToByte(value.AsShortInt());
                    case TypeCode.Char:
                        // Only a one-character string yields a char; "ab" or "" leaves '\0'.
                        var source = value.AsString();
                        char onec = default(char);
                        char.TryParse(source, out onec);
                        return onec;
                    case TypeCode.DateTime:
                        return value.AsDateTime();
                    case TypeCode.Decimal:
                        return value.AsDecimal();
                    case TypeCode.Double:
                        return value.AsDouble();
                    case TypeCode.Empty:
                    case TypeCode.DBNull:
                        break;
                    case TypeCode.Int16:
                        return value.AsShortInt();
                    case TypeCode.Int32:
                        return value.AsInt();
                    case TypeCode.Int64:
                        return value.AsLong();
                    case TypeCode.SByte:
                        return Convert.ToSByte(value.AsShortInt());

                    case TypeCode.Single:
                        return value.AsFloat();
                    case TypeCode.String:
                        return value.AsString();
                    case TypeCode.UInt16:
                        // Unsigned targets pass through AsInt or AsLong and then Convert, so a
                        // negative number throws OverflowException.
                        return Convert.ToUInt16(value.AsInt());
                    case TypeCode.UInt32:
                        return Convert.ToUInt32(value.AsLong());
                    case TypeCode.UInt64:
                        return Convert.ToUInt64(value.AsLong());
                    case TypeCode.Object:
                        switch (retType.FullName)
                        {
                            // Text that TimeSpan.TryParse rejects is read as a date and time, and
                            // its time of day is kept, so "3点4分" becomes 03:04:00. When that also
                            // fails, the zero span is returned.
                            case "System.TimeSpan":
                                var TimeResult = new TimeSpan();
                                var timeVal = value.AsString("");
                                if (TimeSpan.TryParse(timeVal, out TimeResult) == false)
                                {
                                    var thetime = timeVal.AsDateTime();

                                    if (thetime != DateTime.MinValue)
                                        return new TimeSpan(0, thetime.Hour, thetime.Minute, thetime.Second, thetime.Millisecond);
                                }
                                return TimeResult;
                            case "System.Guid":
                                // Text that is not a GUID, empty text included, makes the Guid
                                // constructor throw FormatException, whereas AsGuid returns
                                // Guid.Empty.
                                return new Guid(value.AsString());
                            case "MyCmn.MyDate":
                                return new MyDate(value.AsString());
                            case "System.Text.StringBuilder":
                                return new StringBuilder(value.AsString());
                            case "MyCmn.StringLinker":
                                return new StringLinker(value.AsString());
                        }
                        break;
                }
            }
            // Targets with no case above, such as Nullable<int>, arrays, lists and other classes,
            // go to changeType with the value's runtime type.
            if (object.Equals(value, null) == false)
            {
                var valueType = value.GetType();
                return changeType(retType, value, valueType);
            }
            return value;
        }

        public static bool IsNullableType(this System.Type type)
        {
            // True only for Nullable<> itself or a type built from it; plain value types and
            // reference types give false.
            return type.IsGenericType
                && type.GetGenericTypeDefinition() == typeof(System.Nullable<>);
        }
        /// <summary>
        /// Tries the target type's TypeConverter converting from the source type in the current
        /// culture, then the source type's converter converting to the target. Json.NET tokens come
        /// next. Finally a string source gives the target's default, and any other value is
        /// returned unchanged for the caller's cast.
        /// </summary>
        private static object changeType(Type targetType, object value, Type valueType)
        {
            if (ValueProc.IsDBNull(value))
                return value;
            if (valueType == null)
                valueType = value.GetType();

            var toConverter = TypeDescriptor.GetConverter(targetType);
            if (toConverter.CanConvertFrom(valueType))
            {
                return toConverter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            }

            var fromConverter = TypeDescriptor.GetConverter(valueType);
            if (fromConverter.CanConvertTo(targetType))
            {
                return fromConverter.ConvertTo(value, targetType);
            }
            var typeFullName = targetType.FullName;
            // JValue scalars are rendered with ToString and read again by the matching AsXxx
            // converter for the listed numeric, bool and date targets, so JSON 42 becomes int 42.
            if (valueType.IsSubclassOf(typeof(JToken)))
            {
                var jvalue = value as JValue;
                if (jvalue != null)
                {
                    if (typeFullName == "System.Int16")
                        return ValueProc.AsShortInt(value.ToString());
                    if (typeFullName == "System.Int32")
                        return ValueProc.AsInt(value.ToString());
                    if (typeFullName == "System.Int64")
                        return ValueProc.AsLong(value.ToString());
                    if (typeFullName == "System.Decimal")
                        return ValueProc.AsDecimal(value.ToString());
                    if (typeFullName == "System.Boolean")
                        return ValueProc.AsBool(value.ToString());
                    if (typeFullName == "System.Single")
                        return ValueProc.AsFloat(value.ToString());
                    if (typeFullName == "System.Double")
                        return ValueProc.AsDouble(value.ToString());
                    if (typeFullName == "System.DateTime")
                        return ValueProc.AsDateTime(value.ToString());
                    if (typeFullName == "System.UInt32")
                        return ValueProc.AsUInt(value.ToString());
                }
                var jcontainer = value as JContainer;
                if (jcontainer != null)
                {
                    // A JSON array converts to an array, or to a generic type that implements the
                    // non-generic IList, with each element run through AsType. [1, 2] becomes
                    // int[] {1, 2} or a List<int>. A list target always receives a new List<> of
                    // the element type, filled from the converted array.
                    if (jcontainer.Type == JTokenType.Array)
                    {
                        var jarray = jcontainer as JArray;
                        var isArray = targetType.IsArray;
                        var isList = isArray == false && targetType.IsGenericType && targetType.GetInterface("IList") != null;
                        if (isArray || isList)
                        {
                            var arrayElementType = isArray ? targetType.GetElementType() : targetType.GetGenericArguments()[0];
                            var array = Array.CreateInstance(arrayElementType, jarray.Count);
                            for (int i = 0; i < jarray.Count; i++)
                            {
                                array.SetValue(ValueProc.AsType(arrayElementType, jarray[i]), i);
                            }
                            if (isArray)
                            {
                                return array;
                            }

                            var list = Activator.CreateInstance(typeof(List<>).MakeGenericType(arrayElementType)) as IList;
                            for (int i = 0; i < array.Length; i++)
                            {
                                list.Add(array.GetValue(i));
                            }
                            return list;
                        }
                    }
                }
            }
            // A string that nothing could convert gives the target's default instead of the string
            // itself.
            if (valueType.FullName == "System.String")
            {
                return targetType.GetDefaultValue();
            }
            return value;
        }


        public static bool IsNumberType(this Type type)
        {
            // Enums, and System.Enum itself, count as numbers; for other types the TypeCode
            // decides.
            if (type.IsEnum)
                return true;
            if (type.FullName == "System.Enum")
                return true;
            var PriCode = Type.GetTypeCode(type);
            return IsNumberType(PriCode);
        }
        public static bool IsNumberType(this TypeCode code)
        {
            // True for eleven TypeCodes: the signed and unsigned integers of every width, plus
            // Single, Double and Decimal. Char and Boolean do not count as numbers here.
            if (code == TypeCode.Byte)
                return true;
            if (code == TypeCode.Decimal)
                return true;
            if (code == TypeCode.Double)
                return true;

            if (code == TypeCode.Int16)
                return true;
            if (code == TypeCode.Int32)
                return true;
            if (code == TypeCode.Int64)
                return true;

            if (code == TypeCode.UInt16)
                return true;

            if (code == TypeCode.UInt32)
                return true;

            if (code == TypeCode.UInt64)
                return true;

            if (code == TypeCode.SByte)
                return true;

            if (code == TypeCode.Single)
                return true;
            return false;
        }
        /// <summary>
        /// 判断当前类型是否为简单类型(基本类型、枚举、String、DateTime、Decimal等,可空类型按其基类型判断)
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSimpleType(this Type type)
        {
            // Primitives include bool, char, IntPtr and UIntPtr. A Nullable counts when its
            // underlying type does, so int? is simple.
            if (type.IsPrimitive)
                return true;
            if (type.IsEnum)
                return true;
            if (type.FullName == "System.String")
                return true;
            if (type.Namespace == "System" && type.Name == "Nullable`1")
            {
                return type.GetGenericArguments()[0].IsSimpleType();
            }
            // Any remaining type with its own TypeCode counts, which adds DateTime and decimal.
            // Guid, TimeSpan and DateTimeOffset report TypeCode.Object and are not simple.
            TypeCode c = Type.GetTypeCode(type);
            if (c == TypeCode.DBNull || c == TypeCode.Empty || c == TypeCode.Object)
            {
                return false;
            }
            return true;
        }


        public static bool DbTypeIsDateTime(this DbType type)
        {
            // A negative DbType is read as a negated member. AsInt gives its int value and the
            // sign is flipped, so the negated form of DbType.DateTime is accepted like
            // DbType.DateTime itself.
            if ((int)type < 0)
            {
                type = (DbType)(-ValueProc.AsInt(type));
            }
            // Time counts as a date-time kind here.
            return MyString.IsIn(type, DbType.Date, DbType.DateTime, DbType.DateTime2, DbType.DateTimeOffset, DbType.Time);
        }
        public static bool DbTypeIsNumber(this DbType type)
        {
            if ((int)type < 0)
            {
                type = (DbType)(-ValueProc.AsInt(type));
            }
            // Currency and VarNumeric count as numeric; Boolean does not.
            return MyString.IsIn(type, DbType.Byte, DbType.Currency, DbType.Decimal, DbType.VarNumeric, DbType.Double, DbType.Int16, DbType.Int32, DbType.Int64, DbType.SByte, DbType.Single, DbType.UInt16, DbType.UInt32, DbType.UInt64);
        }
        public static bool DbTypeIsString(this DbType type)
        {
            if ((int)type < 0)
            {
                type = (DbType)(-ValueProc.AsInt(type));
            }
            // Only the four string kinds count; Xml does not.
            return MyString.IsIn(type, DbType.AnsiString, DbType.AnsiStringFixedLength, DbType.String, DbType.StringFixedLength);
        }
        public static DbType GetDbType(this Type type)
        {
            // A Nullable maps like its underlying type, so int? gives DbType.Int32.
            if (IsNullableType(type))
            {
                type = type.GetGenericArguments()[0];
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return DbType.Boolean;
                case TypeCode.Byte:
                    return DbType.Byte;
                case TypeCode.Char:
                    // char has no DbType of its own and maps to UInt16, which GetCsType turns back
                    // into ushort, not char.
                    return DbType.UInt16;
                case TypeCode.DateTime:
                    return DbType.DateTime;
                case TypeCode.Decimal:
                    return DbType.Decimal;
                case TypeCode.Double:
                    return DbType.Double;
                case TypeCode.Int16:
                    return DbType.Int16;
                case TypeCode.Int32:
                    return DbType.Int32;
                case TypeCode.Int64:
                    return DbType.Int64;
                case TypeCode.SByte:
                    return DbType.SByte;
                case TypeCode.Single:
                    return DbType.Single;
                case TypeCode.String:
                    return DbType.String;
                case TypeCode.UInt16:
                    return DbType.UInt16;
                case TypeCode.UInt32:
                    return DbType.UInt32;
                case TypeCode.UInt64:
                    return DbType.UInt64;
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    return DbType.Object;
                case TypeCode.Object:
                    // Among object-coded types only byte[], Guid, MyDate, StringBuilder and
                    // StringLinker are recognised. TimeSpan and DateTimeOffset end up as
                    // DbType.Object.
                    switch (type.FullName)
                    {
                        case "System.Byte[]":
                            return DbType.Binary;
                        case "System.Guid":
                            return DbType.Guid;
                        case "MyCmn.MyDate":
                            return DbType.DateTime;
                        case "System.Text.StringBuilder":
                            return DbType.String;
                        case "MyCmn.StringLinker":
                            return DbType.String;
                    }
                    return DbType.Object;
                default:
                    return DbType.Object;
            }
        }
        public static Type GetCsType(this DbType type)
        {
            // Date, DateTime2 and DateTimeOffset all come back as DateTime, so the offset is not
            // represented. Time maps to TimeSpan and Xml to XmlDocument. Every named DbType member
            // has a case, so only values outside the enum, such as the negated forms the DbTypeIs
            // methods accept, reach the string default.
            switch (type)
            {
                case DbType.AnsiString:
                    return typeof(string);
                case DbType.AnsiStringFixedLength:
                    return typeof(string);
                case DbType.Binary:
                    return typeof(byte[]);
                case DbType.Boolean:
                    return typeof(bool);
                case DbType.Byte:
                    return typeof(byte);
                case DbType.Currency:
                    return typeof(decimal);
                case DbType.Date:
                    return typeof(DateTime);
                case DbType.DateTime:
                    return typeof(DateTime);
                case DbType.DateTime2:
                    return typeof(DateTime);
                case DbType.DateTimeOffset:
                    return typeof(DateTime);
                case DbType.Decimal:
                    return typeof(decimal);
                case DbType.Double:
                    return typeof(double);
                case DbType.Guid:
                    return typeof(Guid);
                case DbType.Int16:
                    return typeof(short);
                case DbType.Int32:
                    return typeof(int);
                case DbType.Int64:
                    return typeof(long);
                case DbType.Object:
                    return typeof(object);
                case DbType.SByte:
                    return typeof(sbyte);
                case DbType.Single:
                    return typeof(float);
                case DbType.String:
                    return typeof(string);
                case DbType.StringFixedLength:
                    return typeof(string);
                case DbType.Time:
                    return typeof(TimeSpan);
                case DbType.UInt16:
                    return typeof(ushort);
                case DbType.UInt32:
                    return typeof(uint);
                case DbType.UInt64:
                    return typeof(ulong);
                case DbType.VarNumeric:
                    return typeof(decimal);
                case DbType.Xml:
                    return typeof(XmlDocument);
                default:
                    return typeof(string);
            }
        }
    }
}
