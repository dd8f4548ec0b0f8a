// Stand-in for the UnityScript language runtime's dynamic Array (UnityScript.Lang.Array), with the
// members the scripts call: length, the indexer, Push and Shift.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array(params object[] values) { items = new List<object>(values); }

		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set => items[index] = value;
		}

		/// <summary>Adds at the end and returns the new length.</summary>
		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		/// <summary>Removes and returns the first item.</summary>
		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}
	}
}
