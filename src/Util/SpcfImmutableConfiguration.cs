/*
 * Base for read-only configuration views. Subclasses supply GetEntry, ContainsKey, IsEmpty, Keys
 * and ConfigurationEntries, and every typed getter is built on GetString, which returns a string
 * entry as is and calls ToString on anything else. Numeric getters parse that string and wrap any
 * parse failure in SpcfConfigConversionException, carrying the key, the value and the target type
 * name. The defaulted overloads check ContainsKey first and return the default only when the key
 * is absent. Count walks Keys, and Subset is delegated to SpcfSubsetConfiguration.
 */
using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util
{
	public abstract class SpcfImmutableConfiguration : ISpcfImmutableConfiguration
	{
	   /// <summary>
	   /// A shared instance of an Empty configuration.
	   /// </summary>
	   public static readonly ISpcfImmutableConfiguration Empty = new SpcfImmutableConfigurationWrapper();
	
	   /// <summary>
	   /// Backing store for ModuleID; it stays null until it is set.
	   /// </summary>
	   private string mModuleId;

	   public virtual bool GetBoolean(string configKey)
	   {
			string strValue = GetString(configKey);
			bool convertedBooleanValue = false;
			// Any value other than a case-insensitive "true" yields false without throwing. For
			// example, "TRUE" gives true, while "yes" or "1" give false.
			if(strValue.ToLower().Equals("true"))
			{
				convertedBooleanValue = true;
			}
			return convertedBooleanValue;
	   }

		public abstract ISpcfIterator<string> Keys { get; }

		public virtual bool GetBoolean(string key, bool defaultValue)
		{
			// The default is used only for an absent key; a present value that cannot be converted
			// still goes to the strict getter.
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetBoolean(key);
		}

		public virtual double GetDouble(string key)
		{
			string strValue = GetString(key);

			try
			{
				// double.Parse uses the current culture's number format, so the decimal separator
				// it accepts depends on that culture.
				return double.Parse(strValue);
			}
			catch(Exception e)
			{
				throw new SpcfConfigConversionException(key, strValue, "double", e);
			}
		}

		public virtual double GetDouble(string key, double defaultValue)
		{
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetDouble(key);
		}

		public virtual float GetFloat(string key)
		{
			string strValue = GetString(key);
			
			try
			{
				return float.Parse(strValue);
			}
			catch(Exception e)
			{
				throw new SpcfConfigConversionException(key, strValue, "float", e);
			}
		}

		public virtual float GetFloat(string key, float defaultValue)
		{
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetFloat(key);
		}

		public virtual int GetInteger(string key)
		{
			string strValue = GetString(key);
			
			try
			{
				// A value outside the int range, such as "3000000000", makes Convert throw
				// OverflowException, which is wrapped like a format error.
				return Convert.ToInt32(strValue);
			}
			catch(Exception e)
			{
				throw new SpcfConfigConversionException(key, strValue, "integer", e);
			}
		}

		public virtual int GetInteger(string key, int defaultValue)
		{
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetInteger(key);
		}

		public virtual long GetLong(string key)
		{
			string strValue = GetString(key);
			
			try
			{
				return Convert.ToInt64(strValue);
			}
			catch(Exception e)
			{
				throw new SpcfConfigConversionException(key, strValue, "long", e);
			}
		}

		public virtual long GetLong(string key, long defaultValue)
		{
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetLong(key);
		}

		public virtual short GetShort(string key)
		{
			string strValue = GetString(key);
			
			try
			{
				// The accepted range is -32768 to 32767. "40000" overflows and is reported as a
				// conversion failure to "short".
				return Convert.ToInt16(strValue);
			}
			catch(Exception e)
			{
				throw new SpcfConfigConversionException(key, strValue, "short", e);
			}
		}

		public virtual short GetShort(string key, short defaultValue)
		{
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetShort(key);
		}

		public virtual string GetString(string key)
		{
			object entry = GetEntry(key);
			// A null entry is not a string, so it reaches entry.ToString() below.
			if(entry is string)
			{
				return (string)entry;
			}
			else 
			{
				return entry.ToString();
			}
		}

		public virtual string GetString(string key, string defaultValue)
		{
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetString(key);
		}

		public abstract object GetEntry(string key);

		public virtual object GetEntry(string key, object defaultValue)
		{
			if(!ContainsKey(key))
			{
				return defaultValue;
			}
			return GetEntry(key);
		}

		public virtual ISpcfImmutableConfiguration Subset(string prefix)
		{
			return SpcfSubsetConfiguration.GetSubset(this, prefix);
		}

		public virtual int Count
		{
			get
			{
				// Counts by walking the Keys iterator once, so the cost grows with the number of
				// keys.
				int count = 0;
				ISpcfIterator<string> iterator = Keys;
				while(iterator.HasNext())
				{
					count++;
					iterator.Next();
				}
				return count;
			}
		}

		public abstract bool IsEmpty();

		public virtual string ModuleID
		{
			get
			{
				return mModuleId;
			}
			set
			{
				mModuleId = value;
			}
		}

		public abstract SpcfMap<string, object> ConfigurationEntries { get; }

		public abstract bool ContainsKey(string key);
	}
}
