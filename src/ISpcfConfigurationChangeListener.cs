namespace Intuit.Spc.Foundations.Primary.Config {

    /// <summary>
    /// Implemented by callers that want to hear of configuration changes of a module; register it
    /// with <see cref="SpcfConfigurationChangeNotifier.AddListener"/>.
    /// </summary>
    public interface ISpcfConfigurationChangeListener {
        /// <summary>
        /// Called with the module's whole new configuration.
        /// </summary>
        void OnChange(string moduleId, ISpcfImmutableConfiguration newConfig);
        /// <summary>
        /// Called with one key of the module and its new value.
        /// </summary>
        void OnChange(string moduleId, string configurationKey, object newValue);
    }
}
