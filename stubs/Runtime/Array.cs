// Stand-in for UnityScript's Array (UnityScript.Lang.Array): a growing list whose indexer set at
// index == Count appends.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length => items.Count;
		public int Count => items.Count;
		public void Add(object value) => items.Add(value);
		public object this[int index]
		{
			get => items[index];
			set { if (index == items.Count) items.Add(value); else items[index] = value; }
		}
	}
}
