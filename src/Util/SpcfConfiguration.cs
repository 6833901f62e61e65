/*
 * Base for writable configurations. Every typed setter boxes its value and passes it to the single
 * abstract SetEntry, so a subclass implements storage only once. Reads come from the immutable
 * base class. ToImmutable returns the shared Empty instance when IsEmpty is true, and otherwise a
 * wrapper around this object.
 */
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util
{
	public abstract class SpcfConfiguration : SpcfImmutableConfiguration, ISpcfConfiguration
	{
		public virtual ISpcfImmutableConfiguration ToImmutable()
		{
			// An empty configuration yields the shared Empty instance rather than a new wrapper
			// around this object.
			if(IsEmpty())
			{
				return SpcfImmutableConfiguration.Empty;
			}
			return new SpcfImmutableConfigurationWrapper(this);
		}

		public virtual void SetBoolean(string key, bool configValue)
		{
			// The value is stored boxed as bool. GetBoolean later reads it through ToString, which
			// gives "True", and lowercases that before comparing.
			SetEntry(key, configValue);
		}

		public virtual void SetDouble(string key, double configValue)
		{
			SetEntry(key, configValue);
		}

		public virtual void SetFloat(string key, float configValue)
		{
			SetEntry(key, configValue);
		}

		public virtual void SetInteger(string key, int configValue)
		{
			SetEntry(key, configValue);
		}

		public virtual void SetLong(string key, long configValue)
		{
			SetEntry(key, configValue);
		}

		public virtual void SetShort(string key, short configValue)
		{
			SetEntry(key, configValue);
		}

		public virtual void SetString(string key, string configValue)
		{
			SetEntry(key, configValue);
		}

		public abstract ISpcfConfiguration Copy { get; }

		public abstract override SpcfMap<string, object> ConfigurationEntries { get; }

		public abstract override object GetEntry(string key);

		public abstract override bool IsEmpty();

		public abstract override bool ContainsKey(string key);

		public abstract void SetEntry(string key, object configValue);

		public abstract override ISpcfIterator<string> Keys { get; }
	}
}
