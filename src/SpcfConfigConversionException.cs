/*
 * Exception for a configuration value that could not be converted to a requested type; it adds the
 * target type name to the invalid-entry exception. The key and value are kept by the base class,
 * and the target type is serialized under "mTargetType". Message rebuilds its text from all three,
 * plus any inner exception's message, and ignores the message passed to the base class.
 */
using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Thrown when a defined configuration key has been specified with a non-default value, and that value cannot be converted to the desired type when invoking: 
	/// <code>
	/// int intValue = config.GetInteger("key");
	/// </code> 
	/// </summary>
	[Serializable]
	public class SpcfConfigConversionException : SpcfConfigInvalidException
	{
		private const long serialVersionUID = 2625059719708205783L;

		protected string mTargetType;

		public SpcfConfigConversionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			mTargetType = info.GetString("mTargetType");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("mTargetType", mTargetType);
		}

		/// <summary>
		/// Delegates with a null cause, so Message then ends without an error part.
		/// </summary>
		public SpcfConfigConversionException(string configKey, string configValue, string targetType) : this(configKey, configValue, targetType, null)
		{
		}

		public SpcfConfigConversionException(string configKey, string configValue, string targetType, Exception cause) : base(configKey, configValue, cause)
		{
			mTargetType = targetType;
		}

		/// <summary>
		/// Returns only Message, so the exception type name and stack trace are left out of the
		/// string.
		/// </summary>
		public override string ToString()
		{
			return Message;
		}

		public override string Message
		{
			get
			{
				SpcfStringBuilder sb = SpcfFactory.Instance.CreateStringBuilder();
				// Example: target "integer", key "port", value "abc" and inner message M give
				// "Unable to convert configuration value to integer: configKey=port,
				// configValue=abc, error=M".
				sb.Append("Unable to convert configuration value to " + mTargetType + ": configKey=" + Id + ", configValue=" + ConfigValue);
				if(base.InnerException != null && base.InnerException.Message != null)
				{
					sb.Append(", error=" + base.InnerException.Message);
				}
				return sb.ToString();
			}
		}

		public virtual string TargetType
		{
			get
			{
				return mTargetType;
			}
		}
		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.InvalidConversion;
			}
		}
	}
}
