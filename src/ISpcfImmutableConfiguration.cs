/*
 * Declares a read-only view of string-keyed configuration entries, with typed getters for common
 * primitives, each also offered with a default-value overload, plus prefix subsetting.
 */
namespace Intuit.Spc.Foundations.Primary.Config {
    using Intuit.Spc.Foundations.Portability.Collections;

    public interface ISpcfImmutableConfiguration {
        /// <summary>
        /// Returns this same immutable interface, so a subset can be narrowed again with a further
        /// prefix.
        /// </summary>
        ISpcfImmutableConfiguration Subset(string prefix);
        bool IsEmpty();
        bool ContainsKey(string key);
        bool GetBoolean(string key);
        bool GetBoolean(string key, bool defaultValue);
        double GetDouble(string key);
        double GetDouble(string key, double defaultValue);
        float GetFloat(string key);
        float GetFloat(string key, float defaultValue);
        int GetInteger(string key);
        int GetInteger(string key, int defaultValue);
        long GetLong(string key);
        long GetLong(string key, long defaultValue);
        short GetShort(string key);
        short GetShort(string key, short defaultValue);
        string GetString(string key);
        string GetString(string key, string defaultValue);
        object GetEntry(string key);
        object GetEntry(string key, object defaultValue);
        ISpcfIterator<string> Keys {get;}
        SpcfMap<string, object> ConfigurationEntries {get;}
        int Count {get;}
        /// <summary>
        /// Unlike the entries, which have no setter here, the module identifier can be assigned
        /// through this interface.
        /// </summary>
        string ModuleID {get;set;}
    }
}
