using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Base of the exceptions raised by the configuration library; each one names its error code.
	/// </summary>
	[Serializable]
	public abstract class SpcfConfigModuleException : Exception
	{
		protected SpcfConfigModuleException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected SpcfConfigModuleException(string message) : base(message)
		{
		}

		protected SpcfConfigModuleException(string message, Exception cause) : base(message, cause)
		{
		}

		/// <summary>
		/// The error code of this kind of exception.
		/// </summary>
		internal abstract SpcfConfigErrorEnum SpcfConfigError { get; }
	}
}
