namespace Intuit.Spc.Foundations.Primary.Config {

    /// <summary>
    /// Editable configuration: the read-only view plus typed setters, a snapshot and a copy.
    /// </summary>
    public interface ISpcfConfiguration : ISpcfImmutableConfiguration {
        /// <summary>
        /// Returns a snapshot that later writes to this configuration do not reach.
        /// </summary>
        ISpcfImmutableConfiguration ToImmutable();
        void SetBoolean(string key, bool configValue);
        void SetDouble(string key, double configValue);
        void SetFloat(string key, float configValue);
        void SetInteger(string key, int configValue);
        void SetLong(string key, long configValue);
        void SetShort(string key, short configValue);
        void SetString(string key, string configValue);
        void SetEntry(string key, object configValue);
        /// <summary>
        /// Returns a separate editable configuration holding the same entries.
        /// </summary>
        ISpcfConfiguration Copy {get;}
    }
}
