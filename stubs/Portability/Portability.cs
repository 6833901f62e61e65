// Stand-in for the Portability library that src/ imports (namespace Intuit.Spc.Foundations.Portability):
// only the members that src/ calls, doing their work with .NET's own types. See README.md.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Portability
{
	/// <summary>
	/// Creates the collections and string builders used by the configuration library.
	/// </summary>
	public class SpcfFactory
	{
		public static readonly SpcfFactory Instance = new SpcfFactory();

		public SpcfHashMap<K, V> CreateHashMap<K, V>()
		{
			return new SpcfHashMap<K, V>();
		}

		public SpcfList<T> CreateArrayList<T>()
		{
			return new SpcfList<T>(new List<T>());
		}

		/// <summary>
		/// The set keeps one copy of each item and yields them in ascending order.
		/// </summary>
		public SpcfSet<T> CreateTreeSet<T>()
		{
			return new SpcfSet<T>(new SortedSet<T>());
		}

		public SpcfStringBuilder CreateStringBuilder()
		{
			return new SpcfStringBuilder(string.Empty);
		}

		public SpcfStringBuilder CreateStringBuilder(string text)
		{
			return new SpcfStringBuilder(text);
		}
	}

	/// <summary>
	/// Mutable text with regular-expression replacement.
	/// </summary>
	public class SpcfStringBuilder
	{
		private StringBuilder mBuilder;

		internal SpcfStringBuilder(string text)
		{
			mBuilder = new StringBuilder(text);
		}

		public void Append(string text)
		{
			mBuilder.Append(text);
		}

		/// <summary>
		/// Replaces every match of the regular expression pattern, with replacement read as
		/// Regex.Replace reads it ("$$" stands for one '$').
		/// </summary>
		public void ReplaceAll(string pattern, string replacement)
		{
			mBuilder = new StringBuilder(Regex.Replace(mBuilder.ToString(), pattern, replacement));
		}

		public override string ToString()
		{
			return mBuilder.ToString();
		}
	}

	/// <summary>
	/// Argument checks.
	/// </summary>
	public static class SpcfParamValidator
	{
		public static void CheckIsNotNull(object value, string name)
		{
			if(value == null)
			{
				throw new ArgumentNullException(name);
			}
		}
	}

	public class SpcfInvalidOperationException : InvalidOperationException
	{
		public SpcfInvalidOperationException(string message) : base(message)
		{
		}
	}

	public class SpcfIllegalArgumentException : ArgumentException
	{
		public SpcfIllegalArgumentException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Base of enumerations whose members are told apart by an integer id.
	/// </summary>
	public abstract class SpcfIdentifierEnum
	{
		private readonly int mId;

		protected SpcfIdentifierEnum(int id)
		{
			mId = id;
		}
	}
}
