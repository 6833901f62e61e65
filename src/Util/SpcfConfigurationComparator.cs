using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    /// An utility class to compare configuration entries of the two input config entries for exact equality.
    /// </summary>
    public class SpcfConfigurationComparator {
        /// <summary>
        /// Only the static method is used, so no instances are made.
        /// </summary>
        private SpcfConfigurationComparator() {
        }

        /// <summary>
        /// Compares the configuration entries of the two input config entries for exact equality.
        /// </summary>
        /// <param name="oldConfig">First config ( most often the old config)</param>
        /// <param name="newConfig">Second config (most often the new config)</param>
        /// <returns><code>true</code> if both the input configurations are equal; <code>false</code> if they are not.</returns>
        public static bool AreEqual(ISpcfImmutableConfiguration oldConfig,
            ISpcfImmutableConfiguration newConfig) {
            // Covers the same instance and the case where both are null.
            if (oldConfig == newConfig) {
                return true;
            }

            if (oldConfig == null || newConfig == null) {
                return false;
            }

            // Once counts are equal, finding every old key in the new configuration proves the key
            // sets are the same.
            if (oldConfig.Count != newConfig.Count) {
                return false;
            }

            ISpcfIterator<string> keyIter = oldConfig.Keys;
            while (keyIter.HasNext()) {
                string oldConfigKey = keyIter.Next();
                if (!newConfig.ContainsKey(oldConfigKey)) {
                    return false;
                }

                object oldConfigValue = oldConfig.GetEntry(oldConfigKey);
                object newConfigValue = newConfig.GetEntry(oldConfigKey);
                // Reference identity is tried first, then the value's own Equals. For example,
                // boxed int 5 equals boxed int 5, but int 5 does not equal long 5.
                if (oldConfigValue != newConfigValue && !oldConfigValue.Equals(newConfigValue)) {
                    return false;
                }
            }

            return true;
        }
    }
}
