using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Thrown when a module's configuration is to be updated but its last provider is read-only.
	/// </summary>
	[Serializable]
	public class SpcfProviderUpdateException : SpcfConfigModuleException
	{
		public SpcfProviderUpdateException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public SpcfProviderUpdateException(string message) : base(message)
		{
		}

		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.UpdateUnsupportedError;
			}
		}
	}
}
