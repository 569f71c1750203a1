/*
 * Holds a string-keyed dictionary of objects that can nest further dictionaries and lists, and
 * provides ways to build and walk that tree. Tourch and LoadFromUrl build it from dotted,
 * bracketed key paths, and PatchArrayLevels creates nested MapModel and List<object> levels along
 * the way. FindByKey reads it back along '/'-separated paths, with optional bracketed index lists
 * or ranges parsed by GetIndexs. Recusion and RecusionKey visit every nested dictionary. As they
 * go, they rewrite other dictionary types into MapModel and object[] values into List<object>, so
 * later calls see one shape. Clone, the + operator and the constructors copy entries between
 * instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Runtime.Serialization;

namespace MyCmn
{
    /// <summary>
    /// 字典模型集合
    /// </summary>
    [Serializable]
    [DataContract()]
    public class MapModel : Map<Object>
    {
        /// <summary>
        /// 克隆
        /// </summary>
        public override object Clone()
        {
            // The copy is requested from ValueProc.CreateInstanceAs with the runtime type of this
            // object rather than with MapModel itself.
            MapModel ret = ValueProc.CreateInstanceAs<MapModel>(this.GetType());
            // All is used here as a loop: every branch of the lambda returns true, so each key is
            // visited.
            Keys.All(o =>
            {
                object loObj = this[o];
                // DBNull, value types and strings go into the copy as they are; only other objects
                // pass through ValueProc.CloneEntity.
                if (ValueProc.IsDBNull(loObj))
                {
                    ret[o] = loObj;
                    return true;
                }
                else if (loObj is ValueType)
                {

                    ret[o] = loObj;
                    return true;
                }
                else if (loObj is String)
                {

                    ret[o] = loObj;
                    return true;
                }

                ret[o] = ValueProc.CloneEntity<Object>(loObj);
                return true;
            });
            return ret;

        }

        public MapModel() { }
        /// <summary>
        /// 使用一个字典对象初始化
        /// </summary>
        /// <param name="dict"></param>
        public MapModel(IDictionary dict)
        {
            {
                // A null dictionary leaves the map empty. Keys pass through ValueProc.AsString,
                // and when two keys become the same string, the later one in enumeration
                // overwrites the earlier.
                if (dict != null)
                {
                    foreach (Object loKey in dict.Keys)
                    {
                        this[ValueProc.AsString(loKey)] = dict[loKey];
                    }
                }
            }
        }


        /// <summary>
        /// 序列化系统 反序列化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MapModel(SerializationInfo info, StreamingContext context)
        {
            // Only the first entry named "KeyValuePairs" is read; its pairs are copied in and the
            // constructor returns, so any other entries are ignored.
            SerializationInfoEnumerator loEnumInfo = info.GetEnumerator();
            while (loEnumInfo.MoveNext())
            {
                if (loEnumInfo.Name == "KeyValuePairs")
                {
                    KeyValuePair<string, object>[] Kvps = loEnumInfo.Value as KeyValuePair<string, object>[];
                    foreach (KeyValuePair<string, object> loKvp in Kvps)
                    {
                        this[loKvp.Key] = loKvp.Value;
                    }

                    return;
                }
            }
        }

        #region DataOp+ 添加操作

        /// <summary>
        /// 根据路径查找对象
        /// </summary>
        /// <param name="KeyPath"></param>
        public MapModel FindFirstByKey(String KeyPath, Boolean CreateIfNotExists = false)
        {

            // Returns the first match in FindByKey's order, or null when nothing matches; with
            // CreateIfNotExists the missing levels are still created first.
            MapModel[] ret = FindByKey(KeyPath, CreateIfNotExists);
            if (ret == null || ret.Length == 0) return null;
            return ret[0];
        }

        /// <summary>
        /// 根据路径查找对象
        /// </summary>
        /// <param name="KeyPath"></param>
        public MapModel[] FindByKey(String KeyPath, Boolean CreateIfNotExists = false)
        {
            // Segments are separated by '/'. A segment may carry an index list such as
            // "items[0,2]" or a range such as "items[1...3]", which select elements when the value
            // is an array or list. A null or empty path yields an empty array.
            if (String.IsNullOrEmpty(KeyPath))
            {
                return new MapModel[0];
            }
            String[] path = MyString.MySplit(KeyPath, '/');
            if (path.Length == 0) return new MapModel[0];
            List<MapModel> ret = new List<MapModel>();
            for (int i = 0; i < 1; i++)
            {
                string SubKey = path.First();

                // Indexes are read from the segment before its bracket part is cut off to leave
                // the key.
                int[] Indexs = GetIndexs(SubKey);

                int loIndexB = SubKey.IndexOf('[');
                if (loIndexB >= 0)
                {
                    SubKey = MyString.Slice(SubKey, 0, loIndexB);
                }
                // With CreateIfNotExists a missing key gets an empty MapModel[] when the segment
                // has brackets, otherwise an empty MapModel. Since a MapModel[] is an object[],
                // the new array goes down the array branch below.
                if (CreateIfNotExists && !ContainsKey(SubKey))
                {
                    if (loIndexB >= 0)
                    {
                        this[SubKey] = new MapModel[] { };
                    }
                    else
                    {
                        this[SubKey] = new MapModel();
                    }
                }
                // A single dictionary is taken whole; any bracket indexes are ignored for it.
                if (this[SubKey] is MapModel)
                {
                    ret.Add((MapModel)this[SubKey]);
                }
                else if (this[SubKey] is Object[] || this[SubKey] is List<object>)
                {
                    // Tourch and Recusion keep arrays as List<object>.
                    object[] Os = this[SubKey] as object[] ?? ((List<object>)this[SubKey]).ToArray();
                    // Pads so the highest requested index exists: with 2 elements and a highest
                    // index of 3, loLen starts at 1 and two MapModel entries are added, giving 4.
                    // The padded result is stored back as object[], replacing a List<object>.
                    if (CreateIfNotExists && Indexs.Length > 0)
                    {
                        List<object> lst = Os.ToList();
                        int loLen = Indexs.Max() - Os.Length;
                        while (loLen >= 0)
                        {
                            lst.Add(new MapModel());
                            loLen--;
                        }
                        Os = lst.ToArray();
                        this[SubKey] = Os;
                    }

                    // Without indexes every element is considered; with them, only the listed
                    // positions. Elements that are not MapModel are skipped, and indexes past the
                    // end select nothing.
                    for (int j = 0; j < Os.Length; j++)
                    {
                        if (Indexs.Length > 0)
                        {
                            if (!Indexs.Contains(j))
                            {
                                continue;
                            }
                        }
                        object o = Os[j];

                        if (o is MapModel)
                        {
                            ret.Add((MapModel)o);
                        }
                    }
                }

            }
            // For deeper paths the remaining segments are resolved on each match and all results
            // are concatenated, so "a/b" yields every b under every selected a.
            if (path.Length == 1)
            {
                return ret.ToArray();
            }

            MyList<MapModel> ret2 = new MyList<MapModel>();
            ret.All(o =>
            {
                ret2.AddRange(o.FindByKey(ValueProc.Join(path.Skip(1), "/"), CreateIfNotExists));
                return true;
            });

            return ret2.ToArray();
        }

        private int[] GetIndexs(String key)
        {
            if (key.Length < 0) return new int[] { };

            // An empty result means no index filter; it is returned when there is no '[' or the
            // key does not end in ']'.
            var loIndexB = key.IndexOf('[');
            if (loIndexB < 0) { return new int[] { }; }
            if (key.Last() != ']') { return new int[] { }; }

            String ArrStr = MyString.Slice(key, loIndexB + 1, -1);
            // A range "from...to" includes both ends; the start is read with ValueProc.AsInt given
            // 0 as a second argument. "1...3" gives 1, 2, 3, and an end below the start gives
            // nothing.
            int loIndexRang = ArrStr.IndexOf("...");
            if (loIndexRang >= 0)
            {
                List<int> ret = new List<int>();
                int IndexFrom = ValueProc.AsInt(MyString.Slice(ArrStr, 0, loIndexRang), 0);
                int loIndexTo = ValueProc.AsInt(MyString.Slice(ArrStr, loIndexRang + 3));
                for (int i = IndexFrom; i <= loIndexTo; i++)
                {
                    ret.Add(i);
                }
                return ret.ToArray();
            }


            // Otherwise the text is a comma list, and Distinct drops repeats, so "0,2,2" gives 0
            // and 2.
            string[] loIndexStrs = MyString.MySplit(ArrStr, ',');
            return loIndexStrs.Select(o => ValueProc.AsInt(o)).Distinct().ToArray();

        }


        /// <summary>
        /// 将字典连接另外一个字典
        /// </summary>
        /// <param name="dictModel"></param>
        /// <param name="dictModel2"></param>
        public static MapModel operator +(MapModel dictModel, MapModel dictModel2)
        {

            // A null operand returns the other operand itself, not a copy. Otherwise a new map is
            // filled from both; on a shared key the right operand's value wins, and values are
            // assigned by reference.
            if (dictModel == null) return dictModel2;
            if (dictModel2 == null) return dictModel;
            MapModel ret = new MapModel();
            foreach (KeyValuePair<String, Object> loKvp in dictModel)
            {
                ret[loKvp.Key] = loKvp.Value;
            }
            foreach (KeyValuePair<String, Object> loKvp in dictModel2)
            {
                ret[loKvp.Key] = loKvp.Value;
            }

            return ret;
        }


        /// <summary>
        /// 递归处理每一级字典
        /// </summary>
        /// <param name="Func"></param>
        public Boolean Recusion(Func<MapModel, Boolean> Func)
        {
            // An empty dictionary returns true without calling Func. Otherwise Func sees this map
            // before its children, and a false result from any call stops the whole walk and
            // propagates up.
            if (Keys.Count == 0) return true;
            if (Func == null) return true;
            if (!Func(this)) return false;
            for (int i = 0; i < this.Count; i++)
            {
                string key = Keys.ElementAt(i);

                // Values of other dictionary types are replaced in place by a MapModel copy, so
                // the walk changes the tree it visits.
                KeyValuePair<Boolean, MapModel> flag = cast2MapModel(this[key]);
                if (flag.Key)
                {
                    this[key] = flag.Value;
                }
                if (this[key] is MapModel)
                {
                    if (!((MapModel)this[key]).Recusion(Func))
                    {
                        return false;
                    }
                }
                else if (this[key] is Object[])
                {
                    // An object[] value is replaced by a List<object> holding the same elements,
                    // so the IList step below writes into the stored list.
                    var lst = new List<object>();
                    ((Object[])this[key]).All(o =>
                    {
                        lst.Add(o);
                        return true;
                    });
                    this[key] = lst;
                }
                // List elements are normalised the same way: dictionaries are swapped for MapModel
                // copies inside the list, and each MapModel element is walked.
                if (this[key] is IList)
                {
                    IList loLst = (IList)this[key];
                    for (int j = 0; j < loLst.Count; j++)
                    {
                        Object o = loLst[j];
                        flag = cast2MapModel(o);
                        if (flag.Key)
                        {
                            loLst[j] = flag.Value;
                            o = loLst[j];
                        }
                        if (o is MapModel)
                        {

                            if (!((MapModel)o).Recusion(Func))
                            {
                                return false;
                            }
                        }
                    }
                }


            }
            return true;
        }


        /// <summary>
        /// 递归处理每一级字典的每个键
        /// </summary>
        /// <param name="Func"></param>
        public Boolean RecusionKey(Func<MapModel, String, Boolean> Func)
        {
            // Func is called once per key, before that key's value is visited, and it may remove
            // the current key. As in Recusion, an empty map returns true without calling Func, and
            // false from any call stops the walk.
            if (Keys.Count == 0) return true;
            if (Func == null) return true;
            for (int i = 0; i < Keys.Count; i++)
            {
                string key = Keys.ElementAt(i);

                if (!Func(this, key)) return false;
                if (!ContainsKey(key))
                {
                    // The key was removed, so the key after it now stands at i.
                    i--;
                    continue;
                }
                // After Func, the value is normalised and descended into exactly as in Recusion.
                KeyValuePair<Boolean, MapModel> flag = cast2MapModel(this[key]);
                if (flag.Key)
                {
                    this[key] = flag.Value;
                }
                if (this[key] is MapModel)
                {
                    if (!((MapModel)this[key]).RecusionKey(Func))
                    {
                        return false;
                    }
                }
                else if (this[key] is Object[])
                {
                    var lst = new List<object>();
                    ((Object[])this[key]).All(o =>
                    {
                        lst.Add(o);
                        return true;
                    });
                    this[key] = lst;
                }
                if (this[key] is IList)
                {
                    IList loLst = (IList)this[key];
                    for (int j = 0; j < loLst.Count; j++)
                    {
                        Object o = loLst[j];
                        flag = cast2MapModel(o);
                        if (flag.Key)
                        {
                            loLst[j] = flag.Value;
                            o = loLst[j];
                        }
                        if (o is MapModel)
                        {

                            if (!((MapModel)o).RecusionKey(Func))
                            {
                                return false;
                            }
                        }
                    }
                }


            }
            return true;
        }





        /// <summary>
        /// Returns (true, copy) when value is a dictionary other than MapModel, and (false, null)
        /// otherwise, including a MapModel or null. The generic IDictionary&lt;String, Object&gt;
        /// form is tried first; for the non-generic form, keys pass through ValueProc.AsString. The
        /// copy is shallow: values are added as they are.
        /// </summary>
        private KeyValuePair<bool, MapModel> cast2MapModel(Object value)
        {
            KeyValuePair<bool, MapModel> ret = new KeyValuePair<bool, MapModel>(false, null);
            Boolean isMapModel = value is MapModel;
            if (isMapModel) return ret;

            IDictionary<String, Object> dictObj = value as IDictionary<String, Object>;
            if (dictObj != null)
            {
                MapModel mm = new MapModel();
                dictObj.All(o =>
                {
                    mm.Add(o.Key, o.Value);
                    return true;
                });

                return new KeyValuePair<bool, MapModel>(true, mm);
            }
            else
            {
                IDictionary dict = value as IDictionary;
                if (dict != null)
                {
                    MapModel mm = new MapModel();
                    IDictionaryEnumerator loEmu = dict.GetEnumerator();
                    while (loEmu.MoveNext())
                    {
                        mm.Add(ValueProc.AsString(loEmu.Key), loEmu.Value);
                    }
                    return new KeyValuePair<bool, MapModel>(true, mm);
                }
            }
            return ret;

        }

        /// <summary>
        /// 读取Url参数到新的对象
        /// </summary>
        /// <param name="UrlQuery"></param>
        public static MapModel LoadFromUrl(String UrlQuery)
        {
            // Each '&'-separated pair is split at '='; a pair without '=' gets an empty string.
            // Pairs go through Tourch, so "a=1&b.c=2" gives {a:"1", b:{c:"2"}}, and a repeated
            // plain key keeps its first value.
            MapModel ret = new MapModel();
            foreach (string loKv in MyString.MySplit(UrlQuery, '&'))
            {
                string[] loKv2 = MyString.MySplit(loKv, '=');
                ret.Tourch(loKv2[0], loKv2.Length > 1 ? loKv2[1] : "");

            }
            return ret;
        }


        /// <summary>
        /// 触摸某级,自动增加
        /// 例如:a.b[d='sss'][d1='xx'].c[s='ss']
        /// </summary>
        /// <param name="KeyPath"></param>
        public void Tourch(string KeyPath, String Value)
        {
            // A path already present as a key is left unchanged, value included.
            if (ContainsKey(KeyPath)) return;

            String SubPathStr = KeyPath;

            int loIndexA = 0;

            // Finds the first '.' or '[' as reported by MyString.GetIndexChar_SkipInQuote; with
            // neither, the whole path is stored as a plain key.
            int loIndex = MyString.GetIndexChar_SkipInQuote(SubPathStr, loIndexA, '.', '[');
            if (loIndex < 0)
            {
                Add(KeyPath, Value);
                return;
            }
            char loChar = KeyPath[loIndex];
            String loKey = KeyPath.Substring(0, loIndex);
            // A '.' descends into a nested MapModel, creating it when missing, and handles the
            // rest of the path there.
            if (loChar == '.')
            {
                if (!ContainsKey(loKey))
                {
                    this[loKey] = new MapModel();
                }
                MapModel mm = (MapModel)this[loKey];
                mm.Tourch(KeyPath.Substring(loIndex + 1), Value);
                return;
            }

            if (!ContainsKey(loKey))
            {
                this[loKey] = new List<object>();
            }

            List<Object> list = this[loKey] as List<Object>;

            // The bracket run ends at the next '.' or at the end of the path.
            int loPos = KeyPath.IndexOf('.', loIndex + 1);
            if (loPos < 0) loPos = KeyPath.Length;

            //[1],[1][1][1]  ==> "1,1,1"
            string pathStr = MyString.TrimWithPair(MyString.Slice(KeyPath, loIndex, loPos).Replace(" ", "").Replace("][", ","), "[", "]");
            // For "a[1][2]" this gives the indexes 1 and 2, one per nesting level of lists.
            int[] pathIndex = MyString.MySplit(pathStr, ',').Select(o => ValueProc.AsInt(o)).ToArray();

            // For "a[1].b" with value "x", the list at a is padded to two MapModel entries.
            // Element 1 is returned because a '.' follows, and Tourch sets b on it, giving {a:[{},
            // {b:"x"}]}. Without a following '.', the value is written into the list and null
            // comes back, ending the walk.
            MapModel xMapModel = PatchArrayLevels(list, pathIndex, Value, KeyPath.IndexOf('.', loIndex + 1) > 0) as MapModel;
            if (xMapModel != null)
            {
                xMapModel.Tourch(MyString.Slice(KeyPath, loPos + 1), Value);
            }

        }


        /// <summary>
        ///  返回值
        /// </summary>
        /// <param name="list"></param>
        /// <param name="indexs"></param>
        /// <param name="Value"></param>
        /// <param name="NextIsDict"></param>
        /// <param name="level"></param>
        private static object PatchArrayLevels(List<Object> list, Int32[] indexs, String Value, Boolean NextIsDict, int level = 0)
        {
            // Each level but the last pads the current list with empty lists up to the index and
            // recurses into that element. For indexes 1 and 0, the outer list grows to two lists
            // and the inner one is then patched at 0.
            int loIndex = indexs[level];

            if (level < indexs.Length - 1)
            {
                for (int i = list.Count; i <= loIndex; i++)
                {
                    list.Add(new List<object>());
                }
                return PatchArrayLevels(list[loIndex] as List<object>, indexs, Value, NextIsDict, level + 1);
            }

            // At the last level a following '.' needs a dictionary. Gaps are filled with new
            // MapModel entries, and the element is returned for the caller to continue.
            if (NextIsDict)
            {
                for (int i = list.Count; i <= loIndex; i++)
                {
                    list.Add(new MapModel());
                }
                // An element that is already a dictionary keeps the keys set before.
                if (!(list[loIndex] is MapModel)) list[loIndex] = new MapModel();
                return list[loIndex];
            }
            else
            {
                // Otherwise gaps are filled with null and Value overwrites the element, so "a[2]"
                // with "x" gives [null, null, "x"].
                for (int i = list.Count; i <= loIndex; i++)
                {
                    list.Add(null);
                }
                list[loIndex] = Value;
                return null;

            }




        }

        #endregion


    }
}
