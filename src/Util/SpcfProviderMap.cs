using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    /// This class is used to maintain the mapping between the configuration module id
    /// and it's associated sequence of <see cref="SpcfConfigurationProvider"/> objects. Module id
    /// forms the key to this map and the SpcfList of configuration providers ordered in a
    /// sequence of merger wins forms the value of this map. 
    /// SpcfProviderMap class is a readonly class - it can't be modified from outside.
    /// It will be initialized once during parsing of metaconfiguration
    /// and will be available for use by configuration manager. 
    /// </summary>
    public sealed class SpcfProviderMap {
        private static readonly SpcfFactory Factory = SpcfFactory.Instance;

        /// <summary>
        /// Mapping between the module id and the sequence of providers for the module
        /// </summary>
        private SpcfMap<String, SpcfList<ISpcfConfigurationProvider>>
            mMetaConfigMap = Factory.CreateHashMap<String, SpcfList<ISpcfConfigurationProvider>>();

        /// <summary>
        /// Method to add the configuration provider array for a module id.
        /// </summary>
        /// <param name="moduleId">Configuration module id</param>
        /// <param name="provider">Configuration providers</param>
        public void AddProvider(string moduleId, ISpcfConfigurationProvider provider) {
            // Providers for a module are appended in call order. The last one added has precedence
            // and is the one GetProviderForUpdate returns.
            SpcfList<ISpcfConfigurationProvider> providers = mMetaConfigMap.GetItem(moduleId);
            if (providers == null) {
                providers = Factory.CreateArrayList<ISpcfConfigurationProvider>();
                // The list is stored at the moment it is created and gets an entry right away, so
                // a mapped module always has at least one provider.
                mMetaConfigMap.Add(moduleId,providers);
            }

            providers.Add(provider);
        }

        /// <summary>
        /// Returns whether a provider for the given module exists.
        /// </summary>
        /// <param name="moduleId">Configuration module id</param>
        /// <returns><code>true</code> if a provider is registered for the module, <code>false</code> otherwise.</returns>
        public bool HasProvider(string moduleId) {
            // True as soon as one provider has been added for the module.
            return mMetaConfigMap.ContainsKey(moduleId);
        }

        /// <summary>
        /// Method to return the sequence of configuration providers for the configuration
        /// Thinproxy object to use
        /// </summary>
        /// <param name="moduleId">Configuration module id</param>
        /// <returns>The sequence of configuration providers for configuration ThinProxy object</returns>
        public SpcfList<ISpcfConfigurationProvider> GetProviders(String moduleId) {
            SpcfList<ISpcfConfigurationProvider> providers = mMetaConfigMap.GetItem(moduleId);
            // Both an unknown module and an empty list are reported as a missing entry.
            if (providers != null && providers.Size > 0) {
                return providers;
            }
            else {
                throw new SpcfConfigEntryMissingException(moduleId,
                    "Missing provider for module '" + moduleId + "'." );
            }
        }

        /// <summary>
        /// Method to return last provider config to update. Defensive programming
        /// to make sure proper exception is thrown in case the last provider config
        /// is read only.
        /// </summary>
        /// <param name="moduleId">Configuration module id</param>
        /// <returns>The last configuration provider for the module.</returns>
        public ISpcfConfigurationProvider GetProviderForUpdate(String moduleId) {
            // An unknown module fails here with a missing-provider error before the read-only
            // check runs.
            SpcfList<ISpcfConfigurationProvider> providers = GetProviders(moduleId);
            int size = providers.Size;
            // The index is always valid because GetProviders guarantees at least one provider.
            ISpcfConfigurationProvider configProvider = providers.GetItem(size - 1);
            // Only the last provider is checked. Earlier providers may be read-only without
            // affecting updates.
            if (configProvider.Readonly) {
                throw new SpcfProviderUpdateException("The last configuration provider for module '" +
                    moduleId + "' is readonly.");
            }
            return configProvider;
        }

        /// <summary>
        /// Method to return registered config names.
        /// </summary>        
        public SpcfCollection<string> ModuleIds {
            get { return mMetaConfigMap.KeyList; }
        }
    }
}
