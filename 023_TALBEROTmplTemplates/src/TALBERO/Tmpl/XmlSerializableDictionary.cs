/*
 * Stores a dictionary as two parallel collections, one for keys and one for values, so
 * XmlSerializer can write it. A Dictionary cannot be serialized directly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TALBERO.Base;

namespace TALBERO.Tmpl
{
	public class XmlSerializableDictionary<TKey, TValue>
	{
		readonly Collection<TKey> keys = new Collection<TKey>();
		readonly Collection<TValue> values = new Collection<TValue>();

		public XmlSerializableDictionary(Dictionary<TKey, TValue> dictionary)
		{
			dictionary.Keys.Copy(keys);
			dictionary.Values.Copy(values);
		}

		public XmlSerializableDictionary()
		{
		}

		public Collection<TKey> Keys
		{
			get
			{
				return keys;
			}
		}

		public Collection<TValue> Values
		{
			get
			{
				return values;
			}
		}

		public Dictionary<TKey, TValue> GetDictionary()
		{
			Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
			// Entries are paired by index and the loop stops at the shorter list. If a key
			// repeats, the first one wins: keys [a,b,a] with values [1,2,3] give {a:1, b:2}.
			for (int i = 0; i < this.Keys.Count && i < this.Values.Count; i++)
			{
				if (!dictionary.ContainsKey(this.Keys[i]))
				{
					dictionary.Add(this.Keys[i], this.Values[i]);
				}
			}
			return dictionary;
		}

	}
}
