/*
 * Streams a line-per-record JSON file, rewrites each line's date wrappers into plain strings with
 * the compiled regex, deserializes it into a RowData, renames underscore-prefixed keys, then PUTs
 * the row to EsUrl plus its Id. A background delegate reads the shared Count and ErrCount once a
 * second for the console title. When parsing or uploading throws, the operator is prompted: an
 * answer matching S skips the record, anything else sets hasRow so the next pass reuses normalJson
 * instead of reading a new line.
 */
using MyCmn;
using MyOql;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace ExecApp
{
    public class JsonToEsHandler : ICommandHandler
    {
        public string JsonFile { get; set; }

        public string EsUrl { get; set; }

        public int Skip { get; set; }

        public JsonToEsHandler(CmdArgs arg)
        {
            this.EsUrl = "http://203.0.113.10:9200/ptr/resume/";
            this.Skip = 8;
            // Runs after the defaults, so any value it assigns replaces them.
            arg.ToModel(this);
        }

        int Count = 0;
        int ErrCount = 0;
        bool IsComplete = false;

        public string Do()
        {
            IsComplete = false;
            // Group 1 captures everything after the colon up to the closing brace of a {"$date":
            // ...} object, so the whole wrapper can be swapped for its inner value.
            reg = new Regex(@"\{[ \t]*""\$date""[ \t]*:[ \t]*([^}]+)[ \t]*\}", RegexOptions.Compiled);

            Action actForTitle = () =>
            {
                var last = 0;
                while (!IsComplete)
                {
                    Thread.Sleep(1000);
                    // Speed is the rise in Count over the last second; the 00,000,000 format pads
                    // each figure to eight digits with group separators.
                    Console.Title = "共完成:" + Count.ToString("00,000,000") + ",错误数：" + ErrCount.ToString("00,000,000") + ",速度：" + (Count - last).ToString("00,000,000");
                    last = Count;
                }
            };
            // BeginInvoke runs the loop on a thread-pool thread so the title keeps updating while
            // this method reads the file.
            actForTitle.BeginInvoke(null, null);

            string normalJson = "";
            var hasRow = false;
            using (var sr = new StreamReader(this.JsonFile))
            {
                while (!sr.EndOfStream || hasRow)
                {
                    // A retry consumes the flag and keeps the previous normalJson and Count rather
                    // than reading the next line.
                    if(hasRow)
                    {
                        hasRow = false;
                    }
                    else
                    {
                        normalJson = sr.ReadLine();
                        Count++;
                    }
                    if (Skip >= Count) continue;

                    RowData row = null;
                    try
                    {
                        // The date rewrite must work on raw text before deserialization, while key
                        // renaming needs the parsed row.
                        normalJson = ProcJson(normalJson);
                        row = JsonHelper.FromJson<RowData>(normalJson);
                        ProcJson(row);
                    }
                    catch(Exception exp)
                    {
                        ErrCount++;
                        Log.To("Error", exp.Message + Environment.NewLine + exp.StackTrace + Environment.NewLine + normalJson);
                        Console.WriteLine("Error:" + exp.Message + ":" + normalJson);
                        if(MyString.Is( MyConsole.Debugger("跳过按 S，重试直接回车") , "S"))
                            continue;
                        hasRow = true;
                        continue;
                    }

                    
                    // Depends on the renaming step having turned _id into Id.
                    var _id = row["Id"].AsString();
                    try
                    {
                        MyNet.HttpPut(
                                this.EsUrl + _id,
                                (o) =>
                                {
                                    return JsonHelper.ToJson(row);
                                },
                                (o) =>
                                {
                                    // Any status of 400 or above counts as an error and logs only
                                    // the id.
                                    if (o.StatusCode.AsInt() >= 400)
                                    {
                                        this.ErrCount++;
                                        Log.To("HttpError", _id);
                                    }
                                }
                            );
                    }
                    catch(Exception exp)
                    {
                        Log.To("Error", exp.Message + Environment.NewLine + exp.StackTrace + Environment.NewLine + normalJson);
                        if (MyString.Is(MyConsole.Debugger("跳过按 S，重试直接回车"), "S"))
                            continue;
                        hasRow = true;
                    }
                }
            }
            IsComplete = true;
            return "完成";
        }

        private void ProcJson(RowData row)
        {
            // Each key starting with an underscore is renamed to the name without it, with the new
            // entry written before the old one is removed so the value survives; _id becomes Id
            // rather than id.
            row.RecusionKey((d, k) => {
                if(k.StartsWith("_"))
                {
                    var newKey = k.TrimStart("_");
                    if (newKey == "id") newKey = "Id";
                    d[newKey] = d[k];
                    d.Remove(k);
                }
                return true;
            });
        }

        private string ProcJson(string json)
        {
            // Uses reg, so Do must have assigned it first.
            var matches = reg.Matches(json);
            var re = new MyCmn.StringLinker();
            var last = 0;
            for (int i = 0; i < matches.Count; i++)
            {
                var mat = matches[i];
                re += MyString.Slice(json, last, mat.Index);
                // Text between matches is copied unchanged and each match is replaced by its
                // capture with T turned into a space and Z removed: {"$date": "xTyZ"} becomes "x
                // y", quotes kept.
                re += mat.Groups[1].Value.Replace('T', ' ').Replace("Z", "");
                last = mat.Index + mat.Length;
            }
            // Appends the tail after the last match, or the whole input when nothing matched.
            re += MyString.Slice(json, last);

            return re.ToString();
        }

        public Regex reg { get; set; }
    }
}
