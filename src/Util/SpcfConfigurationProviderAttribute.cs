using System;

namespace Intuit.Spc.Foundations.Primary.Config.Util {
    /// <summary>
    /// Represents the configuration provider attributes.
    /// </summary>
    public class SpcfConfigurationProviderAttribute {

        /// <summary>
        /// The provider class.
        /// </summary>
        public const String ProviderClass = "providerClass";

        /// <summary>
        /// Whether the provider is optional.
        /// </summary>
        public const String Optional = "optional";

        /// <summary>
        /// Path to the configuration file.
        /// </summary>
        public const string File = "file";

        /// <summary>
        /// The XML node to configure.
        /// </summary>
        public const string Node = "node";

        /// <summary>
        /// Whether file comes from the class path.
        /// </summary>
        public const string UseClasspath = "useClasspath";

        /// <summary>
        /// Whether config comes from embedded resources.
        /// </summary>
        public const string Embedded = "embedded";

        /// <summary>
        /// Assembly containing the embedded resource.
        /// </summary>
        public const string EmbeddedAssembly = "embeddedAssembly";

        /// <summary>
        /// Whether the source config file is write protected.
        /// </summary>
        public const string WriteProtected = "writeProtected";

        /// <summary>
        /// Whether a copy is returned.
        /// </summary>
        public const string ReturnCopy = "returnCopy";

        /// <summary>
        /// Name of the resource containing configuration.
        /// </summary>
        public const string ResourceName = "resourceName";

        /// <summary>
        /// Name of the assembly containing the resource.
        /// </summary>
        public const string ResourceAssembly = "resourceAssembly";

        /// <summary>
        /// Culture of the config.
        /// </summary>
        public const string Culture = "culture";

        /// <summary>
        /// Private constructor so this class cannot be initialized.
        /// </summary>
        private SpcfConfigurationProviderAttribute() {
        }
    }
}
