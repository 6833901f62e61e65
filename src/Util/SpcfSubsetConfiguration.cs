/*
 * Builds an immutable configuration that holds only the parent's keys under a dotted prefix, with
 * that prefix stripped from each key. It reads the parent through Keys and GetEntry, copies each
 * match into an in-memory configuration, and then freezes it.
 */
using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    /// Represents a subset of a configuration. Use <see cref="GetSubset"/> to create such objects.
    /// </summary>
    public class SpcfSubsetConfiguration {
        /// <summary>
        ///   Initializes an empty SpcfSubsetConfiguration.
        /// </summary>
        public SpcfSubsetConfiguration() {
        }

        public static ISpcfImmutableConfiguration GetSubset(ISpcfImmutableConfiguration parent, string prefix) {
            SpcfParamValidator.CheckIsNotNull(parent, "parent");
            SpcfParamValidator.CheckIsNotNull(prefix, "prefix");

            if (parent.IsEmpty()) {
                return SpcfImmutableConfiguration.Empty;
            }

            // An empty prefix returns the parent object itself, not a copy.
            if (prefix.Length == 0) {
                return parent;
            }

            // For example, prefix "db" becomes "db.". Key "db.host" maps to "host", the key "db"
            // itself maps to the empty key "", and "dbx" is skipped.
            if (!prefix.EndsWith(".")) {
                prefix = prefix + ".";
            }

            int prefixSize = prefix.Length;
            String prefixExact = prefix.Substring(0, prefixSize - 1);
            SpcfInMemoryConfiguration subsetConfig = null;

            ISpcfIterator<string> keys = parent.Keys;
            while (keys.HasNext()) {
                String key = keys.Next();
                String subsetKey = null;

                if (key.Equals(prefixExact)) {
                    subsetKey = "";
                }
                else if (key.StartsWith(prefix)) {
                    subsetKey = key.Substring(prefixSize);
                }

                if (subsetKey != null) {
                    // The in-memory configuration is created only on the first match, so when
                    // nothing matches the shared Empty is returned.
                    if (subsetConfig == null) {
                        subsetConfig = new SpcfInMemoryConfiguration();
                    }
                    subsetConfig.SetEntry(subsetKey, parent.GetEntry(key));
                }
            }

            if (subsetConfig == null) {
                return SpcfImmutableConfiguration.Empty;
            }
            else {
                return subsetConfig.ToImmutable();
            }
        }
    }
}
