using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    /// Provides an immutable snapshot of the underlying configuration. This class can be used to isolate a portion
    /// of code from unintended changes to the underlying config.
    /// </summary>
    public sealed class SpcfImmutableConfigurationWrapper : SpcfImmutableConfiguration {
        /// <summary>
        /// Shared factory used to create the backing map.
        /// </summary>
        private static SpcfFactory sFactory = SpcfFactory.Instance;

        /// <summary>
        /// Holds the snapshot. Nothing in this class changes it after construction.
        /// </summary>
        private SpcfMap<string, object> mConfigCache;

        /// <summary>
        ///   Initializes an empty SpcfImmutableConfigurationWrapper.
        /// </summary>
        internal SpcfImmutableConfigurationWrapper() {
            mConfigCache = sFactory.CreateHashMap<string, object>();
        }

        /// <summary>
        /// Constructs an immutable map on top of the key value set input configuration.
        /// </summary>
        /// <param name="config">The configuration</param>
        public SpcfImmutableConfigurationWrapper(ISpcfConfiguration config) : this() {
            // Every key and value is read once, here. Entries added to or removed from the source
            // later do not show up in this wrapper.
            SpcfParamValidator.CheckIsNotNull(config, "config");
            ISpcfIterator<String> keyIter = config.Keys;
            while (keyIter.HasNext()) {
                String key = keyIter.Next();
                // Keys from an aggregate are already de-duplicated, so each key is added only
                // once.
                mConfigCache.Add(key, config.GetEntry(key));
            }
        }

        /// <summary>
        /// Gets a value indicating if the configuration is empty.
        /// </summary>
        /// <returns><c>True</c> if the configuration is empty;<c>False</c>.</returns>
        public override bool IsEmpty() {
            return mConfigCache.Size == 0;
        }

        /// <summary>
        /// Gets the configuration entry based on the input config key.
        /// </summary>
        /// <param name="configKey">The config key</param>
        /// <returns>The value for the given configuration key</returns>
        public override Object GetEntry(String configKey) {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            object item = mConfigCache.GetItem(configKey);

            // A key stored with a null value is reported as missing, just like an absent key.
            if (item == null) {
                throw new SpcfConfigEntryMissingException(configKey);
            }
            return item;
        }

        /// <summary>
        /// Checks if the config contains the provided configuration key.
        /// </summary>
        /// <param name="configKey">The config key</param>
        /// <returns><c>True</c> if the instance contains the key; <c>False</c>.</returns>
        public override bool ContainsKey(string configKey) {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            return mConfigCache.ContainsKey(configKey);
        }

        /// <summary>
        /// Gets the iterator of configuration keys.
        /// </summary>
        public override ISpcfIterator<string> Keys {
            get {
                return mConfigCache.KeyList.Iterator;
            }
        }

        /// <summary>
        /// Gets the configuration entries from the configuration.
        /// </summary>
        public override SpcfMap<string, object> ConfigurationEntries {
            get {
                // Returns a copy, so changes to it reach neither this snapshot nor the shared
                // Empty.
                SpcfMap<string, object> entries = sFactory.CreateHashMap<string, object>();
                foreach (SpcfPair<string, object> entry in mConfigCache) {
                    entries.Add(entry.KeyItem, entry.ValueItem);
                }
                return entries;
            }
        }
    }
}
