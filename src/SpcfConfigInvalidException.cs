/*
 * Exception for a configuration entry with a bad value, holding the entry id and the value as
 * strings. Constructors that take only a message leave both at "<NA>". The id and value are
 * serialized under "mId" and "mConfigValue" and restored by the serialization constructor. The
 * framework error code it reports is InvalidConfig.
 */
using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Thrown when a bad configuration value has been specified for a defined configuration key.
	/// </summary>
	[Serializable]
	public class SpcfConfigInvalidException : SpcfConfigModuleException
	{
		private const long serialVersionUID = -8711595295793464937L;

		protected string mId = "<NA>";
		protected string mConfigValue = "<NA>";

		public SpcfConfigInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			mId = info.GetString("mId");
			mConfigValue = info.GetString("mConfigValue");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("mId", mId);
			info.AddValue("mConfigValue", mConfigValue);
		}

		/// <summary>
		/// The generated message goes through the next constructor, which appends the id and value
		/// again. For id "port" and value "x" the final message is "The configuration entry is
		/// invalid: id=port, value=x id=port, value=x".
		/// </summary>
		public SpcfConfigInvalidException(string id, string configValue) : this(id, configValue, "The configuration entry is invalid: id=" + id + ", value=" + configValue)
		{
		}

		public SpcfConfigInvalidException(string id, string configValue, string message) : base(message + " id=" + id + ", value=" + configValue)
		{
			mId = id;
			mConfigValue = configValue;
		}

		/// <summary>
		/// Unlike the message-taking constructor, this one uses the fixed text once and does not
		/// append the id and value a second time.
		/// </summary>
		public SpcfConfigInvalidException(string id, string configValue, Exception cause) : base("The configuration entry is invalid: id=" + id + ", value=" + configValue, cause)
		{
			mId = id;
			mConfigValue = configValue;
		}

		/// <summary>
		/// Id and ConfigValue keep their "&lt;NA&gt;" defaults with this constructor and the next
		/// one.
		/// </summary>
		public SpcfConfigInvalidException(string message, Exception cause) : base(message, cause)
		{
		}

		public SpcfConfigInvalidException(string message) : base(message)
		{
		}

		public virtual string Id
		{
			get
			{
				return mId;
			}
		}

		public virtual string ConfigValue
		{
			get
			{
				return mConfigValue;
			}
		}

		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.InvalidConfig;
			}
		}
	}
}
