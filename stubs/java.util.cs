// Stands in for the J# class library (java.util), which can't be had:
// the members that the project's files call, over .NET collections.
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	// Enumerates a copy, so the collection may change meanwhile, as Java's enumerations allow.
	class Enumerator : Enumeration
	{
		readonly IEnumerator items;
		bool more;

		internal Enumerator(ICollection c)
		{
			items = new ArrayList(c).GetEnumerator();
			more = items.MoveNext();
		}

		public bool hasMoreElements()
		{
			return more;
		}

		public object nextElement()
		{
			object o = items.Current;
			more = items.MoveNext();
			return o;
		}
	}

	public class Vector
	{
		List<object> items = new List<object>();

		public void addElement(object o)
		{
			items.Add(o);
		}

		public bool isEmpty()
		{
			return items.Count == 0;
		}

		public int size()
		{
			return items.Count;
		}

		public object elementAt(int index)
		{
			return items[index];
		}

		public Enumeration elements()
		{
			return new Enumerator(items);
		}

		public void copyInto(object[] array)
		{
			items.CopyTo(array);
		}

		// J#'s clone(): a copy with storage of its own, holding the same elements.
		public new object MemberwiseClone()
		{
			Vector v = new Vector();
			v.items.AddRange(items);
			return v;
		}
	}

	public class Hashtable
	{
		global::System.Collections.Hashtable table;

		public Hashtable(int initialCapacity)
		{
			table = new global::System.Collections.Hashtable(initialCapacity);
		}

		public object get(object key)
		{
			return table[key];
		}

		public object put(object key, object value)
		{
			object old = table[key];
			table[key] = value;
			return old;
		}

		public bool containsKey(object key)
		{
			return table.ContainsKey(key);
		}

		public Enumeration keys()
		{
			return new Enumerator(table.Keys);
		}

		public Enumeration elements()
		{
			return new Enumerator(table.Values);
		}

		// J#'s clone(): a copy with storage of its own, holding the same keys and values.
		public new object MemberwiseClone()
		{
			Hashtable h = (Hashtable)base.MemberwiseClone();
			h.table = (global::System.Collections.Hashtable)table.Clone();
			return h;
		}
	}
}
