/*
 * Defines a fixed set of error codes as static instances of a class derived from
 * SpcfIdentifierEnum, each built with its own integer id. Callers use these shared instances
 * rather than raw numbers.
 */
namespace Intuit.Spc.Foundations.Primary.Config.Util
{
    /// <summary>
    /// Represent the list of all error codes that are used during logging.
    /// </summary>
    public class SpcfConfigErrorEnum : Portability.SpcfIdentifierEnum
    {
        /// <summary>
        /// Private, so the thirteen fields below are the only instances that code outside this
        /// class can use; the id goes to the base class unchanged.
        /// </summary>
        private SpcfConfigErrorEnum(int id) : base(id) { }

        /// <summary>
        /// Ids run from 1 to 13 in declaration order, with no gaps or repeats.
        /// </summary>
        public static readonly SpcfConfigErrorEnum InvalidConversion = new SpcfConfigErrorEnum(1);
        public static readonly SpcfConfigErrorEnum MissingConfig = new SpcfConfigErrorEnum(2);
        public static readonly SpcfConfigErrorEnum MissingMetaConfig = new SpcfConfigErrorEnum(3);
        public static readonly SpcfConfigErrorEnum Initialization = new SpcfConfigErrorEnum(4);
        public static readonly SpcfConfigErrorEnum InvalidConfig = new SpcfConfigErrorEnum(5);
        public static readonly SpcfConfigErrorEnum InvalidMetaConfig = new SpcfConfigErrorEnum(6);
        public static readonly SpcfConfigErrorEnum LoadConfigError = new SpcfConfigErrorEnum(7);
        public static readonly SpcfConfigErrorEnum UpdateConfigError = new SpcfConfigErrorEnum(8);
        public static readonly SpcfConfigErrorEnum ProviderInitError = new SpcfConfigErrorEnum(9);
        public static readonly SpcfConfigErrorEnum CannotLoadConfigError = new SpcfConfigErrorEnum(10);
        public static readonly SpcfConfigErrorEnum UpdateUnsupportedError = new SpcfConfigErrorEnum(11);
        public static readonly SpcfConfigErrorEnum ListenerFailedError = new SpcfConfigErrorEnum(12);
        public static readonly SpcfConfigErrorEnum FileTooBigError = new SpcfConfigErrorEnum(13);
    }
}
