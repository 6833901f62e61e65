/*
 * Declares a contract for a configuration source that takes a property map through Init, loads a
 * configuration from immutable constants, and stores one back.
 */
namespace Intuit.Spc.Foundations.Primary.Config {
    using Intuit.Spc.Foundations.Portability.Collections;

    public interface ISpcfConfigurationProvider{
       void Init(SpcfMap<string, object> properties);
       ISpcfConfiguration Load(ISpcfImmutableConfiguration configConstants);
       void Store(ISpcfConfiguration config);
       bool Readonly{get;}
       bool ReturnCopyRequired{get;}
    }
}
