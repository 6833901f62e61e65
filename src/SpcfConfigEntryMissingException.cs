using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Thrown when a defined configuration key has been requested from a non-defaulted accessor method, and is missing when invoking: 
	/// <code>
	/// string value = config.GetString("key");
	/// </code> 
	/// </summary>
	[System.Serializable]
	public class SpcfConfigEntryMissingException : SpcfConfigModuleException
	{
		/// <summary>
		/// Raised when a required key is absent and no default was supplied.
		/// </summary>
		private const long serialVersionUID = -3800926994024085138L;

		protected string mMissingId;

		public SpcfConfigEntryMissingException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			mMissingId = info.GetString("mMissingId");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("mMissingId", mMissingId);
		}

		public SpcfConfigEntryMissingException(string missingId) : this(missingId, "Missing configuration entry: id=" + missingId)
		{
		}

		/// <summary>
		/// The id is appended to the message, so the one-argument form mentions it twice.
		/// </summary>
		public SpcfConfigEntryMissingException(string missingId, string message) : base(message + " id=" + missingId)
		{
			mMissingId = missingId;
		}

		public virtual string Id
		{
			get
			{
				return mMissingId;
			}
		}
		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.MissingConfig;
			}
		}
	}
}
