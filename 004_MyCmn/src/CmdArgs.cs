/*
 * Parses switch-style arguments into Data, which maps each key to a string array. A token starting
 * with the sign character names a key, and the tokens after it are that key's values. One
 * constructor parses a whole command string through HtmlCharLoad; the other walks an already split
 * array. ToString rebuilds a command line from Data, and ToModel copies the values onto properties
 * of an object that have the same names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MyCmn
{
    /// <summary>
    /// 暂只支持/sleep 2019-10-12这样的简单类型参数
    /// </summary>
    public class CmdArgs
    {
        protected char CmdSign;
        public Map<string[]> Data;

        public CmdArgs(string CommandString, char CommandSign)
        {
            CmdSign = CommandSign;
            Data = new Map<string[]>();
            var Loader = new HtmlCharLoad(CommandString);
            var ItemNodes = Loader.LoadCmdArgs(CommandSign);
            // All is used only to visit every node: the lambda always returns true, so no node
            // stops the loop.
            ItemNodes.All(o =>
            {
                Data[o.Cmd] = o.Args.Patch2Length().Select(item =>
                    item.TrimWithPair("'", "'").TrimWithPair("\"", "\"")
                ).ToArray();
                return true;
            });
        }

        public CmdArgs(string[] args, char CommandSign)
        {
            CmdSign = CommandSign;
            Data = new Map<string[]>();
            // For {"/a","1","2","/b"} with sign '/', Data gets a = {"1","2"} and b = {}; tokens
            // before the first switch are skipped.
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (arg.StartsWith(CmdSign.ToString()))
                {
                    var aList = new List<string>();
                    i++;
                    for (; i < args.Length; i++)
                    {
                        string value = args[i];
                        if (value.StartsWith(CmdSign.ToString()))
                        {
                            // Steps back so that the outer loop's increment lands on the next
                            // switch instead of skipping it.
                            i--;
                            break;
                        }
                        aList.Add(value);
                    }
                    Data[arg.Substring(1)] = aList.ToArray();
                }
            }
        }

        public override string ToString()
        {
            if (Data == null || Data.Count == 0) return string.Empty;
            StringLinker res = new StringLinker();
            for (int i = 0; i < Data.Keys.Count; i++)
            {
                string key = Data.Keys.ElementAt(i);
                if (i > 0) res += " ";
                // A key with no values still gets a trailing space, for example "/b ".
                res += CmdSign + key + " " + string.Join(" ", Data[key]);
            }
            return (string)res;
        }

        public T ToModel<T>(T retVal) where T : class
        {
            var aType = typeof(T);
            var aprops = aType.GetProperties();
            foreach (var key in Data.Keys)
            {
                var value = Data[key];
                // The property name must match the key exactly, including case; keys with no
                // matching property are ignored.
                var item = aprops.FirstOrDefault(o => o.Name == key);
                if (item == null) continue;
                if (item.PropertyType == typeof(bool))
                {
                    // A bool property is set to true just by the switch being present; only an
                    // explicit first value that AsBool reads as false, as in "/Debug false", sets
                    // it to false.
                    var SetVal = true;
                    if (value.HasData() && value[0].HasValue() && value[0].AsBool() == false)
                    {
                        SetVal = false;
                    }
                    item.SetValue(retVal, SetVal, null);
                }
                else if (value.HasData())
                {
                    // Array properties receive the whole string array. Other types get only the
                    // first value, converted by ValueProc.AsType. A switch with no values leaves
                    // non-bool properties unchanged.
                    if (item.PropertyType.IsArray)
                    {
                        item.SetValue(retVal, value, null);
                    }
                    else item.SetValue(retVal, ValueProc.AsType(item.PropertyType, value[0]), null);
                }
            }
            return retVal;
        }

    }
}
