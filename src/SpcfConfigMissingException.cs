/*
 * An exception that carries the key of a configuration entry that could not be found. It keeps
 * that key across serialization under the name "missingId" and reports itself to the config module
 * as the MissingConfig error kind.
 */
using System;
using System.Runtime.Serialization;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
    [Serializable()]
    public class SpcfConfigMissingException : SpcfConfigModuleException
    {
        
         protected String missingId;
        
         /// <summary>
         /// Restores the id written by GetObjectData; both must use the same "missingId" name, or
         /// the id is lost on a serialization round trip.
         /// </summary>
         public SpcfConfigMissingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            missingId = info.GetString("missingId");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("missingId", missingId);
        }
        
        public SpcfConfigMissingException(String missingId)
            : this(missingId, "Missing configuraiton entry: id=" + missingId)
        {}

        /// <summary>
        /// Appends " id=" and the id to whatever message is given before handing it to the base
        /// exception.
        /// </summary>
        public SpcfConfigMissingException(String missingId, string message)
            : base(message + " id=" + missingId)
        {
            this.missingId = missingId;
        }
        
          internal override SpcfConfigErrorEnum SpcfConfigError
        {
            get
            {
                return SpcfConfigErrorEnum.MissingConfig;
            }
        }
        
        public virtual String Id
        {
            get
            {
                return missingId;
            }
        }
        
    }

}
