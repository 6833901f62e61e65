// Stand-in for the Portability library that src/ imports (namespace Intuit.Spc.Foundations.Portability.Collections):
// only the members that src/ calls, doing their work with .NET's own types. See README.md.
using System.Collections.Generic;

namespace Intuit.Spc.Foundations.Portability.Collections
{
	/// <summary>
	/// Forward-only walk over a collection.
	/// </summary>
	public interface ISpcfIterator<T>
	{
		bool HasNext();
		T Next();
	}

	/// <summary>
	/// Iterator that reads one item ahead, so HasNext can answer before Next is called.
	/// </summary>
	internal class SpcfEnumeratorIterator<T> : ISpcfIterator<T>
	{
		private readonly IEnumerator<T> mItems;
		private bool mHasNext;

		internal SpcfEnumeratorIterator(IEnumerable<T> items)
		{
			mItems = items.GetEnumerator();
			mHasNext = mItems.MoveNext();
		}

		public bool HasNext()
		{
			return mHasNext;
		}

		public T Next()
		{
			T item = mItems.Current;
			mHasNext = mItems.MoveNext();
			return item;
		}
	}

	public abstract class SpcfCollection<T>
	{
		protected readonly ICollection<T> mItems;

		protected SpcfCollection(ICollection<T> items)
		{
			mItems = items;
		}

		public ISpcfIterator<T> Iterator
		{
			get
			{
				return new SpcfEnumeratorIterator<T>(mItems);
			}
		}

		public void Add(T item)
		{
			mItems.Add(item);
		}
	}

	public class SpcfList<T> : SpcfCollection<T>
	{
		internal SpcfList(List<T> items) : base(items)
		{
		}

		public bool Remove(T item)
		{
			return mItems.Remove(item);
		}

		public T GetItem(int index)
		{
			return ((List<T>)mItems)[index];
		}

		public int Size
		{
			get
			{
				return mItems.Count;
			}
		}
	}

	public class SpcfSet<T> : SpcfCollection<T>
	{
		internal SpcfSet(ISet<T> items) : base(items)
		{
		}
	}

	/// <summary>
	/// One key and its value, as a foreach over a SpcfMap yields them.
	/// </summary>
	public class SpcfPair<K, V>
	{
		private readonly K mKey;
		private readonly V mValue;

		internal SpcfPair(K key, V value)
		{
			mKey = key;
			mValue = value;
		}

		public K KeyItem
		{
			get
			{
				return mKey;
			}
		}

		public V ValueItem
		{
			get
			{
				return mValue;
			}
		}
	}

	/// <summary>
	/// Key-to-value map; GetItem gives the default value (null) for an absent key.
	/// </summary>
	public abstract class SpcfMap<K, V>
	{
		private readonly Dictionary<K, V> mItems = new Dictionary<K, V>();

		/// <summary>
		/// Stores the value, replacing the value of a key already there.
		/// </summary>
		public void Add(K key, V value)
		{
			mItems[key] = value;
		}

		public V GetItem(K key)
		{
			V value;
			mItems.TryGetValue(key, out value);
			return value;
		}

		public bool Remove(K key)
		{
			return mItems.Remove(key);
		}

		public bool ContainsKey(K key)
		{
			return mItems.ContainsKey(key);
		}

		/// <summary>
		/// A list of the keys as they are now; later changes to the map do not reach it.
		/// </summary>
		public SpcfCollection<K> KeyList
		{
			get
			{
				return new SpcfList<K>(new List<K>(mItems.Keys));
			}
		}

		public int Size
		{
			get
			{
				return mItems.Count;
			}
		}

		public IEnumerator<SpcfPair<K, V>> GetEnumerator()
		{
			foreach(KeyValuePair<K, V> entry in mItems)
			{
				yield return new SpcfPair<K, V>(entry.Key, entry.Value);
			}
		}
	}

	public class SpcfHashMap<K, V> : SpcfMap<K, V>
	{
		internal SpcfHashMap()
		{
		}
	}
}
