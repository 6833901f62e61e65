/*
 * Wraps another ISpcfConfiguration and forwards each overridden read and write to it, so the typed
 * getters and setters inherited from SpcfConfiguration reach the wrapped object through GetEntry
 * and SetEntry. The wrapped object is given at construction and can be swapped later through the
 * Configuration property. Each forwarding member first checks that it is not null and otherwise
 * throws SpcfInvalidOperationException. A provider reference is also stored and exposed alongside
 * it.
 */
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	internal class SpcfCachedConfiguration : SpcfConfiguration
	{
		/// <summary>
		/// The wrapped configuration. Being internal, code in the assembly can replace it directly
		/// without going through the Configuration property. It may be null, but then every
		/// forwarding member throws.
		/// </summary>
		internal ISpcfConfiguration mConfiguration;
		private ISpcfConfigurationProvider mConfigurationProvider;

		internal virtual ISpcfConfigurationProvider ConfigurationProvider
		{
			get
			{
				return mConfigurationProvider;
			}
			set
			{
				mConfigurationProvider = value;
			}
		}

		/// <summary>
		/// The argument is stored unchecked, so a null wrapped configuration only fails on the
		/// first forwarded call.
		/// </summary>
		internal SpcfCachedConfiguration(ISpcfConfiguration configuration)
		{
			mConfiguration = configuration;
		}

		/// <summary>
		/// Delegates to the wrapped object's ToImmutable instead of the base version, which would
		/// wrap this instance.
		/// </summary>
		public override ISpcfImmutableConfiguration ToImmutable()
		{
			if(mConfiguration == null)
			{
				throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
			}

			return mConfiguration.ToImmutable();
		}

		/// <summary>
		/// Inherited setters such as SetInteger and SetBoolean end up here, so all writes land in
		/// the wrapped object.
		/// </summary>
		public override void SetEntry(string key, object configValue)
		{
			if(mConfiguration == null)
			{
				throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
			}

			mConfiguration.SetEntry(key, configValue);
		}

		/// <summary>
		/// The subset is taken from the wrapped object instead of being built by the base class
		/// over this wrapper.
		/// </summary>
		public override ISpcfImmutableConfiguration Subset(string prefix)
		{
			if(mConfiguration == null)
			{
				throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
			}

			return mConfiguration.Subset(prefix);
		}

		public override bool IsEmpty()
		{
			if(mConfiguration == null)
			{
				throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
			}

			return mConfiguration.IsEmpty();
		}

		public override bool ContainsKey(string key)
		{
			if(mConfiguration == null)
			{
				throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
			}

			return mConfiguration.ContainsKey(key);
		}

		public override object GetEntry(string key)
		{
			if(mConfiguration == null)
			{
				throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
			}

			return mConfiguration.GetEntry(key);
		}

		/// <summary>
		/// Overrides the base default lookup so that both the presence check and the read are
		/// resolved by the wrapped object in a single call.
		/// </summary>
		public override object GetEntry(string key, object defaultValue)
		{
			if(mConfiguration == null)
			{
				throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
			}

			return mConfiguration.GetEntry(key, defaultValue);
		}

		/// <summary>
		/// Swaps the wrapped configuration after construction, and every later call on this
		/// instance acts on the new object.
		/// </summary>
		internal virtual ISpcfConfiguration Configuration
		{
			get
			{
				return mConfiguration;
			}
			set
			{
				mConfiguration = value;
			}
		}

		public override ISpcfConfiguration Copy
		{
			get
			{
				if(mConfiguration == null)
				{
					throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
				}
				return mConfiguration.Copy;
			}
		}

		public override ISpcfIterator<string> Keys
		{
			get
			{
				if(mConfiguration == null)
				{
					throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
				}

				return mConfiguration.Keys;
			}
		}

		public override SpcfMap<string, object> ConfigurationEntries
		{
			get
			{
				if(mConfiguration == null)
				{
					throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
				}

				return mConfiguration.ConfigurationEntries;
			}
		}

		/// <summary>
		/// Forwarded instead of using the base count, which iterates Keys one by one.
		/// </summary>
		public override int Count
		{
			get
			{
				if(mConfiguration == null)
				{
					throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
				}

				return mConfiguration.Count;
			}
		}

		/// <summary>
		/// Both accessors forward to the wrapped object, so the base class's own stored module id
		/// is never used through this instance.
		/// </summary>
		public override string ModuleID
		{
			get
			{
				if(mConfiguration == null)
				{
					throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
				}

				return mConfiguration.ModuleID;
			}
			set
			{
				if(mConfiguration == null)
				{
					throw new SpcfInvalidOperationException("Configuration wrapped is null. Cannot perform the operation");
				}

				mConfiguration.ModuleID = value;
			}
		}
	}
}
