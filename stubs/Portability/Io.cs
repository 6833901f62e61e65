// Stand-in for the Portability library that src/ imports (namespace Intuit.Spc.Foundations.Portability.Io):
// only the members that src/ calls, doing their work with .NET's own types. See README.md.
namespace Intuit.Spc.Foundations.Portability.Io
{
	public static class SpcfFile
	{
		/// <summary>
		/// The file's length in bytes.
		/// </summary>
		public static long GetLength(string fileName)
		{
			return new System.IO.FileInfo(fileName).Length;
		}
	}
}
