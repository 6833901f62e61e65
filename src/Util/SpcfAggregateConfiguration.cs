using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    ///   Aggregates multiple configurations. All operations that change an SpcfAggregateConfiguration
    ///   actually forward a request to the last ISpcfConfiguration associated with its module id. The
    ///   <c>GetEntry</c> method, on the other hand, tries to retrieve the value associated with a key
    ///   from the last configuration. If that configuration does not contain the key, it tries to
    ///   retrieve the value from the second to last configuration. If that configuration does not contain
    ///   the key either, it tries again with a preceding configuration until it finds one that contains
    ///   the key.  If no configuration contains the key, <see cref="SpcfConfigEntryMissingException"/>
    ///   is thrown.
    /// </summary>
    public class SpcfAggregateConfiguration : ISpcfConfiguration {
        /// <summary>
        /// Shared factory used to create the backing list.
        /// </summary>
        private static readonly SpcfFactory Factory = SpcfFactory.Instance;
        /// <summary>
        /// Index 0 holds the earliest configuration and the highest index the latest. Lookups treat
        /// later entries as overriding earlier ones, and every write goes to the last entry.
        /// </summary>
        private SpcfList<ISpcfConfiguration> mConfigList = Factory.CreateArrayList<ISpcfConfiguration>();

        /// <summary>
        ///   Initializes an empty SpcfAggregateConfiguration.
        /// </summary>
        public SpcfAggregateConfiguration() {
        }

        /// <summary>
        ///   Adds an ISpcfConfiguration to this SpcfAggregateConfiguration.
        /// </summary>
        /// <param name="config">The config.</param>
        public virtual void AddConfiguration(ISpcfConfiguration config) {
            // A null argument is rejected here, before the type check runs.
            SpcfParamValidator.CheckIsNotNull(config, "config");
            // Nested aggregates are refused, so the list only holds plain configurations and each
            // lookup needs a single pass.
            if (config is SpcfAggregateConfiguration) {
                throw new SpcfIllegalArgumentException(
                    "Cannot add SpcfAggregateConfiguration instances.");
            }
            // The order of AddConfiguration calls sets precedence: the configuration added last
            // wins when two hold the same key.
            mConfigList.Add(config);
        }

        /// <summary>
        ///  Returns the last configuration corresponding to a key
        /// </summary>
        /// <param name="key"> key for which configuration has to be determined</param>
        /// <returns>the last ISpcfConfiguration containing the given key </returns>
        private ISpcfConfiguration GetConfigurationForGet(String key) {
            int size = mConfigList.Size;
            // An aggregate with no configurations is an invalid state, not an empty one. Every
            // public member except AddConfiguration and ConfigurationList throws in this state.
            if (size < 1) {
                throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
            }

            for (int i = size - 1; i >= 0; --i) {
                ISpcfConfiguration tmpConfig = mConfigList.GetItem(i);
                if (tmpConfig.ContainsKey(key)) {
                    return tmpConfig;
                }
            }

            throw new SpcfConfigEntryMissingException(key);

        }

        /// <summary>
        /// Returns <c>true</c> if all the configurations associated with this aggregate configuration are empty.
        /// Remember that for an aggregate configuration built out of three different configurations, if any of
        /// them is non-empty, <c>GetEntry</c> will not fail.
        /// </summary>
        /// <returns><c>true</c> if all wrapped configurations are empty; <c>false</c> otherwise.</returns>
        public virtual bool IsEmpty() {
            // With no configurations this throws instead of returning true.
            int size = mConfigList.Size;
            if (size < 1) {
                throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
            }

            for (int i = 0; i < size; ++i) {
                ISpcfConfiguration config = mConfigList.GetItem(i);
                // Stops at the first non-empty configuration. Scan order does not change the
                // result.
                if (!config.IsEmpty()) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the count of all the configuration entries across all the wrapped configurations.
        /// </summary>
        public virtual int Count {
            // Per-configuration counts are summed, so a key present in several configurations is
            // counted once for each. For example, A {x, y} and B {x} give a Count of 3, while Keys
            // yields 2 names.
            get {
                int size = mConfigList.Size;
                if (size < 1) {
                    throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
                }

                int count = 0;
                for (int i = 0; i < size; ++i) {
                    ISpcfConfiguration config = mConfigList.GetItem(i);
                    count += config.Count;
                }

                return count;
            }
        }

        /// <summary>
        /// Determines whether the when provided a key , it is looked up in all the configuration wrapped iteratively
        /// till a matches it.
        /// </summary>
        /// <param name="key">The config key.</param>
        /// <returns><c>true</c> if the instance contains the key; <c>false</c> otherwise.</returns>
        public virtual bool ContainsKey(string key) {
            // Scans from the first configuration, since a yes/no answer does not depend on
            // precedence.
            int size = mConfigList.Size;
            if (size < 1) {
                throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
            }

            for (int i = 0; i < size; ++i) {
                ISpcfConfiguration config = mConfigList.GetItem(i);
                if (config.ContainsKey(key)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the current config to a immutable config wrapping the current configs entry.
        /// </summary>
        public virtual ISpcfImmutableConfiguration ToImmutable() {
            int size = mConfigList.Size;
            if (size < 1) {
                throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
            }

            // When every wrapped configuration is empty, the shared Empty instance is returned
            // instead of a new wrapper.
            if (IsEmpty()) {
                return SpcfImmutableConfiguration.Empty;
            }

            // The wrapper reads Keys and GetEntry once, so its values follow the last-wins rule as
            // of this call.
            return new SpcfImmutableConfigurationWrapper(this);
        }

        /// <summary>
        /// On invoking this method the the configKey and it assoiated boolean value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetBoolean(string key, bool configValue) {
            // Writes go only to the last configuration. Because lookups search it first, the new
            // value becomes the one every getter sees. Earlier configurations keep their own
            // values.
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetBoolean(key, configValue);
        }

        /// <summary>
        /// On invoking this method the the configKey and it assoiated double value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key </param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetDouble(string key, double configValue) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetDouble(key, configValue);
        }


        /// <summary>
        /// On invoking this method the the configKey and it assoiated float value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetFloat(string key, float configValue) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetFloat(key, configValue);
        }

        /// <summary>
        /// On invoking this method the the configKey and it assoiated integer value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetInteger(string key, int configValue) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetInteger(key, configValue);
        }

        /// <summary>
        /// On invoking this method the the configKey and it assoiated long value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetLong(string key, long configValue) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetLong(key, configValue);
        }

        /// <summary>
        /// On invoking this method the the configKey and it assoiated short value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetShort(string key, short configValue) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetShort(key, configValue);
        }

        /// <summary>
        /// On invoking this method the the configKey and it assoiated string value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetString(string key, string configValue) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetString(key, configValue);
        }

        /// <summary>
        /// On invoking this method the the configKey and it assoiated Object value is set in the last configuration.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="configValue">value for the config key.</param>
        public virtual void SetEntry(string key, object configValue) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");
            LastConfiguration.SetEntry(key, configValue);
        }

        /// <summary>
        /// From all the configuration wrapped in this configuration, all the generate a subset configs per the prefix and
        /// converts that to a immutable configurations
        /// <seealso cref="SpcfImmutableConfigurationWrapper"/>.
        /// </summary>
        /// <param name="prefix">the prefix for the keys in result subset </param>
        /// <returns>The subset configuration.</returns>
        public virtual ISpcfImmutableConfiguration Subset(string prefix) {
            // Checked here because GetSubset would otherwise report an empty parent through
            // IsEmpty, which throws with the same message.
            int size = mConfigList.Size;
            if (size < 1) {
                throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
            }

            // The subset is built from this aggregate's merged keys and last-wins values, not from
            // any single configuration.
            return SpcfSubsetConfiguration.GetSubset(this, prefix);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding boolean value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <returns>The config value.</returns>
        public virtual bool GetBoolean(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            // Throws SpcfConfigEntryMissingException when no configuration has the key. Use the
            // two-argument overload to get a default instead.
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetBoolean(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding boolean value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The config key.</param>
        /// <param name="defaultValue">The default boolean value</param>
        /// <returns>The config value.</returns>
        public virtual bool GetBoolean(string key, bool defaultValue) {
            // The default is returned only when no wrapped configuration has the key. Otherwise
            // the lookup is the same last-wins search as the one-argument overload.
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetBoolean(key);

        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding double value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The config value.</returns>
        public virtual double GetDouble(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetDouble(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding double value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <param name="defaultValue">The default double value</param>
        /// <returns>The config value.</returns>
        public virtual double GetDouble(string key, double defaultValue) {
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetDouble(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding float value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>The config value.</returns>
        public virtual float GetFloat(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetFloat(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding float value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="defaultValue">The default float value</param>
        /// <returns>The config value.</returns>
        public virtual float GetFloat(string key, float defaultValue) {
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetFloat(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding int value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The config key.</param>
        /// <returns>The config value</returns>
        public virtual int GetInteger(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetInteger(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding int value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The config key.</param>
        /// <param name="defaultValue">The default int value.</param>
        /// <returns>The config value.</returns>
        public virtual int GetInteger(string key, int defaultValue) {
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetInteger(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding long value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <returns> The config value.</returns>
        public virtual long GetLong(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetLong(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding long value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The config key.</param>
        /// <param name="defaultValue">The default long value.</param>
        /// <returns>The config value.</returns>
        public virtual long GetLong(string key, long defaultValue) {
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetLong(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding short value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <returns>The short config value</returns>
        public virtual short GetShort(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetShort(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding short value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default short value.</param>
        /// <returns>The config value.</returns>
        public virtual short GetShort(string key, short defaultValue) {
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetShort(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding string value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <returns> The config value.</returns>
        public virtual string GetString(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetString(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding string value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The config key.</param>
        /// <param name="defaultValue">The default string value.</param>
        /// <returns>The config value.</returns>
        public virtual string GetString(string key, string defaultValue) {
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetString(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding Object value.
        /// Use <see cref="ContainsKey"/> to verify that the key is present.
        /// </summary>
        /// <param name="key">The config key</param>
        /// <returns>The config value.</returns>
        public virtual object GetEntry(string key) {
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetEntry(key);
        }

        /// <summary>
        /// Finds the last configuration that contains the key, and returns the corresponding object value.
        /// If there is no such configuration, the default value is returned.
        /// </summary>
        /// <param name="key">The config key.</param>
        /// <param name="defaultValue">The default object value.</param>
        /// <returns>The config value.</returns>
        public virtual object GetEntry(string key, object defaultValue) {
            if (!ContainsKey(key)) {
                return defaultValue;
            }
            SpcfParamValidator.CheckIsNotNull(key, "key");
            ISpcfConfiguration tmpConfig = GetConfigurationForGet(key);
            return tmpConfig.GetEntry(key);
        }

        /// <summary>
        /// <seealso cref="SpcfAggregateConfiguration"/> for documentation.
        /// </summary>
        public virtual SpcfList<ISpcfConfiguration> ConfigurationList {
            // Returns the live list, not a copy. Adding to or reordering it changes lookup
            // precedence and the target of writes.
            get {
                return mConfigList;
            }
        }

        /// <summary>
        /// Returns the last configuration in this aggregate configuration. If it is empty an exception is thrown.
        /// </summary>
        private ISpcfConfiguration LastConfiguration {
            // Target of every setter and the source of ModuleID.
            get {
                int size = mConfigList.Size;
                if (size < 1) {
                    throw new
                        SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
                }

                // The last index is the most recently added configuration.
                return mConfigList.GetItem(size - 1);
            }
        }

        /// <summary>
        /// Returns the keys of the pairs of the entries of all the aggregated configuration in a iterator.
        /// <seealso cref="SpcfSet"/>
        /// <seealso cref="ISpcfIterator"/>
        /// </summary>
        public virtual ISpcfIterator<string> Keys {
            get {
                int size = mConfigList.Size;
                if (size < 1) {
                    throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
                }

                // A sorted set merges keys that appear in several configurations and yields them
                // in ascending order.
                SpcfSet<string> configKeys =
                    SpcfFactory.Instance.CreateTreeSet<string>();
                for (int i = 0; i < size; ++i) {
                    ISpcfConfiguration tmpConfig = mConfigList.GetItem(i);
                    ISpcfIterator<string> keys = tmpConfig.Keys;
                    while (keys.HasNext()) {
                        configKeys.Add(keys.Next());
                    }
                }

                return configKeys.Iterator;
            }
        }

        /// <summary>
        /// <seealso cref="SpcfAggregateConfiguration"/> for documentation.
        /// </summary>
        public virtual SpcfMap<String, Object> ConfigurationEntries {
            get {
                int size = mConfigList.Size;
                if (size < 1) {
                    throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
                }

                SpcfMap<String, Object> configMap = SpcfFactory.Instance.CreateHashMap<string, object>();
                // Walks from last to first and keeps only the first value seen for each key, so
                // the map matches GetEntry. For example, A {x:1} and B {x:2} give x = 2.
                for (int i = size - 1; i >= 0; --i) {
                    ISpcfConfiguration tmpConfig = mConfigList.GetItem(i);
                    foreach (SpcfPair<string, object> keyValuePair in tmpConfig.ConfigurationEntries) {
                        if (!configMap.ContainsKey(keyValuePair.KeyItem)) {
                            configMap.Add(keyValuePair.KeyItem, keyValuePair.ValueItem);
                        }
                    }
                }

                return configMap;
            }
        }

        /// <summary>
        /// Converts this to a <see cref="SpcfInMemoryConfiguration"/> object and then returns a
        /// immutable configuration wrapper containing it.
        /// <seealso cref="SpcfImmutableConfigurationWrapper"/>
        /// </summary>
        public virtual ISpcfConfiguration Copy {
            get {
                int size = mConfigList.Size;
                if (size < 1) {
                    throw new SpcfInvalidOperationException("SpcfAggregateConfiguration needs to have at least one configuration");
                }

                // Built from a ToImmutable snapshot, so the in-memory copy holds the entries as
                // they were at this call.
                return new SpcfInMemoryConfiguration(ToImmutable());
            }
        }

        /// <summary>
        /// Reported from the last configuration. It throws when the list is empty, because
        /// LastConfiguration throws before the null check is reached.
        /// </summary>
        public virtual String ModuleID {

            get
            {
                ISpcfConfiguration tmpConfig = LastConfiguration;
                if (tmpConfig != null) {
                    return tmpConfig.ModuleID;
                }
                else {
                    return null;
                }
            }
            // Assigning a value has no effect.
            set
            {
          }
        }
    }
}
