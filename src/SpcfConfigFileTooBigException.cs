using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Thrown when a configuration file is longer than the allowed maximum size.
	/// </summary>
	[Serializable]
	public class SpcfConfigFileTooBigException : SpcfConfigModuleException
	{
		public SpcfConfigFileTooBigException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public SpcfConfigFileTooBigException(string fileName) : base("The configuration file is too big: file=" + fileName)
		{
		}

		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.FileTooBigError;
			}
		}
	}
}
