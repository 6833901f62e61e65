/*
 * Declares a read-write property holding the configuration provider used by an implementing
 * object.
 */
namespace Intuit.Spc.Foundations.Primary.Config {

    public interface ISpcfLazyConfiguration {
      ISpcfConfigurationProvider ConfigurationProvider{ get; set; }
    }
}
