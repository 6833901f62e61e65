using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    /// This class maintains the information about the module id and their associated configuration providers.
    /// It is possible that a module can be configured by mltiple providers as specified by the metaconfiguration.
    /// This type of configuration will be created by <see cref="Config.SpcfConfigurationManager"/> and provided to
    /// <see cref="Config.SpcfMetaConfigurationParser"/>. At the end of the metaconfiguration parsing the actual
    /// configurations will be obtained from configuration providers using <see cref="ISpcfConfigurationProvider"/>
    /// and then the actual configuration is obtained by merging the actual configuration from right to left. Actual
    /// configuration object will be an instance of <see cref="SpcfInMemoryConfiguration"/>. ThinProxyConfiguration falls
    /// under the Proxy design pattern.
    /// </summary>
    public sealed class SpcfThinProxyConfiguration : SpcfConfiguration, ISpcfLazyConfiguration {
        /// <summary>
        /// May be null until the property is set. Most readers below then return null instead of
        /// throwing.
        /// </summary>
        private ISpcfConfigurationProvider mConfigurationProvider;

        /// <summary>
        ///   Initializes an empty SpcfThinProxyConfiguration.
        /// </summary>
        public SpcfThinProxyConfiguration() {
        }

        /// <summary>
        /// Returns <tt>true</tt> if this configuration contains no entries.
        /// </summary>
        /// <returns> <tt>true</tt> if this configuration contains no entries</returns>
        public override bool IsEmpty() {
            // Requires a provider to be set.
            return ConfigurationEntryProvider.IsEmpty();
        }

        /// <summary>
        /// Sets a configuration value. The config key and the config value
        /// are passed to configuration entry provider.
        /// </summary>
        /// <param name="configKey">Config key</param>
        /// <param name="configValue">Config value</param>
        public override void SetEntry(String configKey, Object configValue) {
            // The read-only check runs before the argument checks and needs ConfigurationProvider
            // to be set. A write to a read-only provider fails even when the arguments are null.
            if (ConfigurationProvider.Readonly) {
                throw new SpcfMetaConfigEntryInvalidException("The last configuration provider for module '" +
                    ModuleID + "' is readonly.");
            }

            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");

            // With no entry provider the write does nothing and no listener is told.
            if (ConfigurationEntryProvider != null) {
                ConfigurationEntryProvider.SetEntry(configKey, configValue);
                // Listeners are notified only after the entry provider has stored the value.
                SpcfConfigurationChangeNotifier.NotifyConfigurationListeners(
                    ModuleID, configKey, configValue);
            }
        }

        /// <summary>
        /// Gets a configuration value based on the token. Token is key to the
        /// object that needs to be stored.
        /// </summary>
        /// <param name="configKey">Configuration key</param>
        /// <returns>configuration value</returns>
        public override Object GetEntry(String configKey) {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            Object configValue = null;
            // With no entry provider this returns null. With one, a missing value throws instead.
            if (ConfigurationEntryProvider != null) {
                configValue = ConfigurationEntryProvider.GetEntry(configKey);
                if (configValue == null) {
                    throw new SpcfConfigEntryMissingException(configKey);
                }
            }

            return configValue;
        }

        /// <summary>
        /// Determines whether the instance contains the specified configuration key.
        /// The method queries the <see cref="ISpcfConfigurationEntryProvider"/> if the entry exists.
        /// </summary>
        /// <param name="configKey">Configuration key.</param>
        /// <returns>
        /// 	<c>true</c> if the instance contains the key; otherwise, <c>false</c>.
        /// </returns>
        public override bool ContainsKey(string configKey) {
            // Reports false instead of throwing when no provider is set.
            return ConfigurationEntryProvider != null && ConfigurationEntryProvider.ContainsKey(configKey);
        }

        /// <summary>
        /// Returns all of the configuration entry keys.
        /// </summary>
        public override ISpcfIterator<String> Keys {
            get {
                if (ConfigurationEntryProvider != null) {
                    return ConfigurationEntryProvider.Keys;
                }
                else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns all of the configuration entry key value pairs.
        /// </summary>
        public override SpcfMap<String, Object> ConfigurationEntries {
            get {
                if (ConfigurationEntryProvider != null) {
                    return ConfigurationEntryProvider.ConfigurationEntries;
                }
                else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns copy of this configuration.
        /// </summary>
        public override ISpcfConfiguration Copy {
            get {
                if (ConfigurationEntryProvider != null) {
                    return ConfigurationEntryProvider.Copy;
                }
                else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the configuration provider. 
        /// </summary>
        /// <value>The configuration provider.</value>
        public ISpcfConfigurationProvider ConfigurationProvider {
            get {
                return mConfigurationProvider;
            }

            set {
                mConfigurationProvider = value;
            }
        }

        /// <summary>
        /// Gets the configuration cast in <see cref="ISpcfConfigurationEntryProvider"/>
        /// </summary>
        /// <value>The configuration cast in <see cref="ISpcfConfigurationEntryProvider"/>.</value>
        internal ISpcfConfigurationEntryProvider ConfigurationEntryProvider {
            get {
                // The provider must also implement ISpcfConfigurationEntryProvider, or this cast
                // throws InvalidCastException. A null provider gives null.
                return (ISpcfConfigurationEntryProvider)mConfigurationProvider;
            }
        }
    }
}
