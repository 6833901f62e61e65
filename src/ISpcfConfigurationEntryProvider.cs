/*
 * Declares a contract for a mutable store of string-keyed configuration entries, exposing its
 * keys, its backing map and a configuration copy.
 */
namespace Intuit.Spc.Foundations.Primary.Config {
    using Intuit.Spc.Foundations.Portability.Collections;

    public interface ISpcfConfigurationEntryProvider{
        void SetEntry(string key, object configValue);
        object GetEntry(string key);
        bool IsEmpty();
        bool ContainsKey(string configKey);
        ISpcfIterator<string> Keys {get;}
        SpcfMap<string, object> ConfigurationEntries {get;}
        ISpcfConfiguration Copy {get;}
    }
}
