/*
 * Test doubles and helpers shared by the config tests: an in-memory provider that serves as both a
 * configuration provider and an entry provider, a change listener that records the arguments of
 * its most recent call, a helper that drains a key iterator into a list and a helper that builds a
 * configuration from alternating key and value strings.
 */
using System;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Primary.Config.Util;
using Xunit;

// The notifier and the manager's provider map are process-wide; the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	/// <summary>
	/// A caller's provider that keeps its entries in memory; GetEntry gives null for an absent key.
	/// </summary>
	internal class MemoryProvider : ISpcfConfigurationProvider, ISpcfConfigurationEntryProvider
	{
		private readonly SpcfInMemoryConfiguration mEntries = new SpcfInMemoryConfiguration();
		private readonly bool mReadonly;

		internal MemoryProvider(bool readOnly)
		{
			mReadonly = readOnly;
		}

		/// <summary>
		/// Init and Store do nothing, so a configuration passed to Store is dropped; entries change
		/// only through SetEntry.
		/// </summary>
		public void Init(SpcfMap<string, object> properties)
		{
		}

		public ISpcfConfiguration Load(ISpcfImmutableConfiguration configConstants)
		{
			// Load ignores the constants it is given and returns the same Copy that the Copy
			// property returns.
			return mEntries.Copy;
		}

		public void Store(ISpcfConfiguration config)
		{
		}

		/// <summary>
		/// Readonly only reports the flag; SetEntry writes regardless, so refusing writes is left
		/// to callers that check it.
		/// </summary>
		public bool Readonly { get { return mReadonly; } }

		public bool ReturnCopyRequired { get { return false; } }

		public void SetEntry(string key, object configValue) { mEntries.SetEntry(key, configValue); }

		/// <summary>
		/// The null default makes an absent key come back as null instead of throwing.
		/// </summary>
		public object GetEntry(string key) { return mEntries.GetEntry(key, null); }

		public bool IsEmpty() { return mEntries.IsEmpty(); }

		public bool ContainsKey(string configKey) { return mEntries.ContainsKey(configKey); }

		public ISpcfIterator<string> Keys { get { return mEntries.Keys; } }

		public SpcfMap<string, object> ConfigurationEntries { get { return mEntries.ConfigurationEntries; } }

		public ISpcfConfiguration Copy { get { return mEntries.Copy; } }
	}

	/// <summary>
	/// A caller's listener that records its calls, and throws when told to.
	/// </summary>
	internal class RecordingListener : ISpcfConfigurationChangeListener
	{
		/// <summary>
		/// Calls counts calls to both overloads. The other fields keep the last arguments seen and
		/// are overwritten, never cleared, so Key and Value stay set after a later whole-config
		/// call.
		/// </summary>
		internal int Calls;
		internal string ModuleId;
		internal ISpcfImmutableConfiguration NewConfig;
		internal string Key;
		internal object Value;
		internal Exception Failure;

		public void OnChange(string moduleId, ISpcfImmutableConfiguration newConfig)
		{
			Calls++;
			ModuleId = moduleId;
			NewConfig = newConfig;
			// The arguments are recorded before Failure is thrown, so a test can confirm the
			// listener was reached even when it fails.
			if(Failure != null)
			{
				throw Failure;
			}
		}

		public void OnChange(string moduleId, string configurationKey, object newValue)
		{
			Calls++;
			ModuleId = moduleId;
			Key = configurationKey;
			Value = newValue;
			if(Failure != null)
			{
				throw Failure;
			}
		}
	}

	internal static class TestSupport
	{
		internal static List<string> ToList(ISpcfIterator<string> keys)
		{
			List<string> list = new List<string>();
			// The iterator is consumed, so it cannot be read again afterwards.
			while(keys.HasNext())
			{
				list.Add(keys.Next());
			}
			return list;
		}

		internal static SpcfInMemoryConfiguration InMemory(params string[] keysAndValues)
		{
			SpcfInMemoryConfiguration config = new SpcfInMemoryConfiguration();
			// The arguments are read in pairs, so ("a", "1", "b", "2") sets a to 1 and b to 2. An
			// odd count makes the last read index past the end and throws
			// IndexOutOfRangeException.
			for(int i = 0; i < keysAndValues.Length; i += 2)
			{
				config.SetString(keysAndValues[i], keysAndValues[i + 1]);
			}
			return config;
		}
	}
}
