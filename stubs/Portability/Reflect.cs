// Stand-in for the Portability library that src/ imports (namespace Intuit.Spc.Foundations.Portability.Reflect):
// only the members that src/ calls, doing their work with .NET's own types. See README.md.
namespace Intuit.Spc.Foundations.Portability.Reflect
{
	public static class SpcfClass
	{
		/// <summary>
		/// The full name of the object's type.
		/// </summary>
		public static string ClassNameForObject(object value)
		{
			return value.GetType().FullName;
		}
	}
}
