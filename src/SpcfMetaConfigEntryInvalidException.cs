using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Thrown when the providers set up for a module do not allow the operation asked for, such as
	/// a write to a read-only provider.
	/// </summary>
	[Serializable]
	public class SpcfMetaConfigEntryInvalidException : SpcfConfigInvalidException
	{
		public SpcfMetaConfigEntryInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public SpcfMetaConfigEntryInvalidException(string message) : base(message)
		{
		}

		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.InvalidMetaConfig;
			}
		}
	}
}
