using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Holds the process-wide map of configuration providers per module id. A caller registers a
	/// module's providers through <see cref="ProviderMap"/>.
	/// </summary>
	public sealed class SpcfConfigurationManager
	{
		public static readonly SpcfConfigurationManager Instance = new SpcfConfigurationManager();

		private readonly SpcfProviderMap mProviderMap = new SpcfProviderMap();

		private SpcfConfigurationManager()
		{
		}

		public SpcfProviderMap ProviderMap
		{
			get
			{
				return mProviderMap;
			}
		}

		/// <summary>
		/// Returns true when at least one provider is registered for the module.
		/// </summary>
		public bool HasModuleId(string moduleId)
		{
			return mProviderMap.HasProvider(moduleId);
		}
	}
}
