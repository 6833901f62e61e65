/*
 * Layers several configurations into one read view and sends every write to a single in-memory
 * store. Lookups walk the list in insertion order. The constructor puts the in-memory store first,
 * so it wins over every added configuration, and earlier added ones win over later ones. Keys,
 * emptiness and presence are combined across all members, and a key found in none of them raises
 * SpcfConfigMissingException.
 */
using System;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Primary.Config.Util
{
    public class SpcfCompositeConfiguration : SpcfConfiguration
    {

        private static readonly SpcfFactory spcfFactory = SpcfFactory.Instance;
        private SpcfList<ISpcfConfiguration> configList = spcfFactory.CreateArrayList<ISpcfConfiguration>();
        /// <summary>
        /// The only target of SetEntry; it sits at index 0 so values set here shadow the same key
        /// in every added configuration.
        /// </summary>
        private ISpcfConfiguration firstConfig = new SpcfInMemoryConfiguration();
        
        public SpcfCompositeConfiguration()
        {
            configList.Add(firstConfig);
        }
        
        public virtual void AddConfiguration(ISpcfConfiguration config)
        {
            SpcfParamValidator.CheckIsNotNull(config, "config");
            // Nested composites are refused, so each member of the list is a non-composite
            // configuration.
            if (config is SpcfCompositeConfiguration) {
                throw new SpcfIllegalArgumentException("Can not add SpcfCompositeConfiguration instances.");
            }
            configList.Add(config);
        }
        
         public override Object GetEntry(String configKey)
        {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            int size = configList.Size;
            // The first member whose ContainsKey is true answers: if the in-memory store and an
            // added configuration both hold "a", the in-memory value is returned.
            for (int i = 0; i < size; i++) {
                ISpcfConfiguration config = configList.GetItem(i);
                if (config.ContainsKey(configKey)) {
                    return config.GetEntry(configKey);
                }
            }
            throw new SpcfConfigMissingException(configKey);
        }

        public override void SetEntry(String configKey, Object configValue)
        {
            SpcfParamValidator.CheckIsNotNull(configKey, "configKey");
            SpcfParamValidator.CheckIsNotNull(configValue, "configValue");

            // Writes never touch added configurations.
            firstConfig.SetEntry(configKey, configValue);
        }

        public override bool IsEmpty()
        {
            int size = configList.Size;
            for (int i = 0; i < size; i++) {
                ISpcfConfiguration config = configList.GetItem(i);
                if (!config.IsEmpty()) {
                    return false;
                }
            }
            return true;
        }

        public override bool ContainsKey(String key)
        {
            int size = configList.Size;
            for (int i = 0; i < size; i++) {
                ISpcfConfiguration config = configList.GetItem(i);
                if (config.ContainsKey(key)) {
                    return true;
                }
            }
            return false;
        }
        
        public override ISpcfIterator<string> Keys
        {
            get {
                int size = configList.Size;
                // A tree set drops keys held by several members, so each key appears once, in
                // sorted order.
                SpcfSet<string> allKeys =  SpcfFactory.Instance.CreateTreeSet<string>();
                for (int i = 0; i < size; i++) {
                    ISpcfConfiguration config = configList.GetItem(i);
                    ISpcfIterator<string> it = config.Keys;
                    while (it.HasNext()) {
                        allKeys.Add(it.Next());
                    }
                }
                return allKeys.Iterator;
            }
        }
        
    }
}
