/*
 * Provides a string-to-string map with a compact text form of comma-separated key:value pairs,
 * inside optional braces, where "\," and "\:" stand for a literal comma and colon. The text
 * constructor parses this form and ToString writes it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyCmn
{
	[Serializable]
	public class StringDict : Map<String>
	{
		//
		// #_cons
		// StringDict의 생성자와 기본 Converter입니다 .
		//■
		
		public StringDict()
		{
		}

		public StringDict(string Json)
		{
			string json = MyString.TrimWithPair(Json, "{", "}");
			// Escaped commas and colons are first swapped for control characters so the splits
			// below ignore them, then swapped back. For example, "a\:b:1,c:2" gives "a:b" mapped
			// to "1" and "c" mapped to "2".
			json = json.Replace("\\,", '\u0003'.ToString());
			json = json.Replace("\\:", '\u0002'.ToString());

			var arr = json.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			arr.All(o =>
			{
				var pair = o.Split(":".ToCharArray());

				// A piece that does not split into exactly one key and one value is skipped; a
				// later repeat of a key overwrites the earlier one.
				if (pair.Length != 2) 
					return true;

				string key = pair[0].Replace('\u0003'.ToString(), ",").Replace('\u0002'.ToString(), ":");
				string value = pair[1].Replace('\u0003'.ToString(), ",").Replace('\u0002'.ToString(), ":");
				
				this[key] = value;

				return true;
			});
		}

		public StringDict(IEnumerable<KeyValuePair<string, string>> dict)
		{
			if (dict == null)
				return;

			dict.All(o =>
			{
				this[o.Key] = o.Value;
				return true;
			});
		}

		public static StringDict LoadFrom<TKey, TValue>(
			IDictionary<TKey, TValue> obj)
		{
			var ret = new StringDict();

			if (obj == null)
				return ret;

			foreach (var key in obj.Keys)
			{
				// Add throws if two source keys convert to the same string.
				ret.Add(ValueProc.AsString(key, ""), ValueProc.AsString(obj[key], ""));
			}

			return ret;
		}

		public override string ToString()
		{
			if (this.Count == 0)
				return string.Empty;

			return string.Join(",",
			this.Select(o => o.Key.Replace(",", "\\,").Replace(":", "\\:") +
					":" + o.Value.Replace(",", "\\,").Replace(":", "\\:")).ToArray());
		}

	}
}
