/*
 * Provides a string-keyed dictionary whose indexer returns the type default for missing keys, and
 * which can be saved either as XML or through ISerializable. The XML form is a sequence of item
 * elements, each holding a key element and a value element; TValue is written inside the value
 * element by an XmlSerializer. The dictionary can also be deep-cloned through ValueProc, compared
 * by position, hashed by value, flattened into a StringDict and filtered in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace MyCmn
{
	[Serializable]
	public class Map<TValue> : Dictionary<string, TValue>, IXmlSerializable, ISerializable
	{
		//
		// #Map
		// Map의 생성자와 Indexer입니다 .
		//■

		public Map()
		{
		}

		public TValue this[string key]
		{
			get
			{
				// Reading a missing key returns default(TValue) instead of throwing, so null for
				// reference types and zero for numbers.
				if (ContainsKey(key))
					return base[key];

				return default(TValue);
			}
			set
			{
				base[key] = value;
			}
		}

		/// <summary>
		/// A null source gives an empty map instead of an exception.
		/// </summary>
		public Map(IDictionary<string, TValue> dict)
			: base(dict == null
				? new Dictionary<string, TValue>() : dict)
		{

		}

		protected Map(SerializationInfo info, StreamingContext context)
		{
			var enu = info.GetEnumerator();

			while (enu.MoveNext())
			{
				// Only the entry named "KeyValuePairs" is read, and only if it holds an array of
				// pairs; reading stops after the first match.
				if (enu.Name == "KeyValuePairs")
				{
					var datas = enu.Value as KeyValuePair<string, TValue>[];

					foreach (var i in datas)
						this[i.Key] = i.Value;

					return;
				}
			}
		}

		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Each key is stored under its own name with its value, before the base dictionary
			// adds its own entries.
			Keys.All(o =>
			{
				info.AddValue(o.ToString(), this[o]);
				return true;
			});

			base.GetObjectData(info, context);
		}

		//
		// #ReadWriteXml
		// Map의 XML 읽기 및 쓰기 구문입니다 .
		//■

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			var xmlSerializer = new XmlSerializer(typeof(TValue));

			// An empty element is stepped over and, like nothing left to read, leaves the map unchanged.
			var isEmpty = reader.IsEmptyElement;
			if (!reader.Read() || isEmpty)
				return;

			// Items are read until the closing tag of the wrapping element, which is consumed
			// after the loop.
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement("item");
				reader.ReadStartElement("key");
				var key = reader.ReadContentAsString();
				reader.ReadEndElement();

				reader.ReadStartElement("value");
				var obj = (TValue)xmlSerializer.Deserialize(reader);
				reader.ReadEndElement();

				reader.ReadEndElement();

				// Add throws when the key is already in the map, so a repeated key in the XML
				// aborts the read.
				Add(key, obj);

				reader.MoveToContent();
			}

			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			var xmlSerializer = new XmlSerializer(typeof(TValue));

			// Only item elements are written; the caller supplies the wrapping element.
			foreach (var key in Keys)
			{
				writer.WriteStartElement("item");
				writer.WriteStartElement("key");
				writer.WriteString(key);
				writer.WriteEndElement();

				writer.WriteStartElement("value");
				var obj = this[key];
				xmlSerializer.Serialize(writer, obj);
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}

		public Map<TValue> SimpleClone()
		{
			return this.MemberwiseClone() as Map<TValue>;
		}

		public virtual object Clone()
		{
			var ret = new Map<TValue>();

			Keys.All(o =>
			{
				var value = this[o];

				// Values that IsDBNull accepts, value types and strings are copied as they are;
				// all other values go through CloneEntity. The result is always a plain
				// Map<TValue>.
				if (ValueProc.IsDBNull<TValue>(value)
					|| value is ValueType
					|| value is string)
					ret[o] = value;
				else
					ret[o] = ValueProc.CloneEntity<TValue>(value);

				return true;
			});

			return ret;
		}

		public override bool Equals(object obj)
		{
			if (ValueProc.IsDBNull<object>(obj))
				return false;

			var dict = obj as IDictionary<string, TValue>;

			if (dict == null)
				return false;

			if (Keys.Count != dict.Keys.Count)
				return false;

			// Pairs are compared by position, so two maps with the same entries in a different
			// order are not equal.
			for (int i = 0; i < Keys.Count; i++)
			{
				var mine = this.ElementAt(i);
				var other = dict.ElementAt(i);

				if (!mine.Key.Equals(other.Key))
					return false;

				if (mine.Value != null)
				{
					if (!mine.Value.Equals(other.Value))
						return false;
				}
				else if (other.Value != null)
					return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			// The value hashes are summed in a decimal so the total cannot overflow, then reduced
			// modulo int.MaxValue; for example, value hashes 5 and 7 give 12. Keys do not affect
			// the hash.
			decimal retVal = 0;

			this.All(o =>
			{
				retVal += o.Value == null ? 0 : o.Value.GetHashCode();
				return true;
			});

			return (int)(retVal % int.MaxValue);
		}

		public StringDict ToStringDict()
		{
			var ret = new StringDict();

			Keys.All(o =>
			{
				ret.Add(o, ValueProc.AsString(this[o], ""));
				return true;
			});

			return ret;
		}

		public void RemoveAll(Func<KeyValuePair<string, TValue>, bool> func)
		{
			if (func == null)
				return;

			if (!this.Any())
				return;

			for (int i = 0; i < Count; i++)
			{
				if (func(this.ElementAt(i)))
				{
					// After a removal, i is stepped back so the same index is tested again.
					Remove(Keys.ElementAt(i));
					i--;
				}
			}
		}
	}
}
