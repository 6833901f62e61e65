/*
 * Exception recording which listener class failed and for which module during configuration change
 * handling. The module id and listener name are written by GetObjectData and read back by the
 * serialization constructor under matching keys. Message appends both to the base text. The
 * framework error code it reports is ListenerFailedError.
 */
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Primary.Config
{
	[System.Serializable]
	public class SpcfConfigChangeNotificationException : SpcfConfigModuleException
	{
		private const long serialVersionUID = 6570596071885819469L;

		protected string mModuleId = "<N/A>";
		protected string mListenerClassName = "<N/A>";

		public SpcfConfigChangeNotificationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// These key names must match the ones written in GetObjectData, or deserialization
			// fails to find the values.
			mListenerClassName = info.GetString("mListenerClassName");
			mModuleId = info.GetString("mModuleId");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("mListenerClassName", mListenerClassName);
			info.AddValue("mModuleId", mModuleId);
		}

		public SpcfConfigChangeNotificationException(string listenerClassName, string moduleId, string errorMsg, System.Exception cause) : base(errorMsg, cause)
		{
			mListenerClassName = listenerClassName;
			mModuleId = moduleId;
		}

		public virtual string ListenerClassName
		{
			get
			{
				return mListenerClassName;
			}
		}

		public virtual string ConfigurationModuleId
		{
			get
			{
				return mModuleId;
			}
		}

		public override string Message
		{
			get
			{
				// Example: base message "X", module "m", listener "L" and inner message "boom"
				// give "X:  moduleId=m, listener=L, cause=boom", with two spaces after the colon.
				// The cause part is dropped when there is no inner exception or its message is
				// null.
				SpcfStringBuilder sb = SpcfFactory.Instance.CreateStringBuilder(base.Message);
				sb.Append(":  moduleId=");
				sb.Append(mModuleId);
				sb.Append(", listener=" + mListenerClassName);
				if(base.InnerException != null && base.InnerException.Message != null)
				{
					sb.Append(", cause=" + base.InnerException.Message);
				}
				return sb.ToString();
			}
		}
		internal override SpcfConfigErrorEnum SpcfConfigError
		{
			get
			{
				return SpcfConfigErrorEnum.ListenerFailedError;
			}
		}
	}
}
