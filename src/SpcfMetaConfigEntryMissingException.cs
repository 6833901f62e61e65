using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Thrown when a module id has no configuration provider registered for it.
	/// </summary>
	[Serializable]
	public class SpcfMetaConfigEntryMissingException : SpcfConfigEntryMissingException
	{
		public SpcfMetaConfigEntryMissingException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public SpcfMetaConfigEntryMissingException(string moduleId, string message) : base(moduleId, message)
		{
		}

		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.MissingMetaConfig;
			}
		}
	}
}
