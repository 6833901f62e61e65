using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    /// Editable configuration whose entries are held in memory.
    /// </summary>
    public class SpcfInMemoryConfiguration : SpcfConfiguration {
        /// <summary>
        /// Shared factory used to create the backing map.
        /// </summary>
        private static SpcfFactory sFactory = SpcfFactory.Instance;

        private SpcfMap<string, object> mEntries = sFactory.CreateHashMap<string, object>();

        /// <summary>
        ///   Initializes an empty SpcfInMemoryConfiguration.
        /// </summary>
        public SpcfInMemoryConfiguration() {
        }

        /// <summary>
        /// Initializes a SpcfInMemoryConfiguration holding the entries of the given configuration.
        /// </summary>
        /// <param name="config">The configuration to copy</param>
        public SpcfInMemoryConfiguration(ISpcfImmutableConfiguration config) {
            SpcfParamValidator.CheckIsNotNull(config, "config");
            ISpcfIterator<String> keyIter = config.Keys;
            while (keyIter.HasNext()) {
                String key = keyIter.Next();
                mEntries.Add(key, config.GetEntry(key));
            }
        }

        /// <summary>
        /// Stores the value under the key, replacing the value already there.
        /// </summary>
        public override void SetEntry(String configKey, Object configValue) {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            mEntries.Add(configKey, configValue);
        }

        /// <summary>
        /// Gets the value of the key; an absent key throws <see cref="SpcfConfigEntryMissingException"/>.
        /// </summary>
        public override Object GetEntry(String configKey) {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            if (!mEntries.ContainsKey(configKey)) {
                throw new SpcfConfigEntryMissingException(configKey);
            }
            return mEntries.GetItem(configKey);
        }

        public override bool IsEmpty() {
            return mEntries.Size == 0;
        }

        public override bool ContainsKey(string configKey) {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            return mEntries.ContainsKey(configKey);
        }

        public override ISpcfIterator<string> Keys {
            get {
                return mEntries.KeyList.Iterator;
            }
        }

        /// <summary>
        /// Gets the backing map itself, not a copy.
        /// </summary>
        public override SpcfMap<string, object> ConfigurationEntries {
            get {
                return mEntries;
            }
        }

        /// <summary>
        /// Returns a new in-memory configuration with the same entries; later writes to either
        /// one do not reach the other.
        /// </summary>
        public override ISpcfConfiguration Copy {
            get {
                return new SpcfInMemoryConfiguration(this);
            }
        }
    }
}
