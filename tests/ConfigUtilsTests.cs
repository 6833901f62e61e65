/*
 * Checks the file and constant helpers: path resolution against the application base, the file
 * size limit, blank-string detection and the default configuration file name. It also checks
 * expansion of $$m.key$$ placeholders from a constants configuration.
 */
using System;
using System.IO;
using Intuit.Spc.Foundations.Primary.Config.Util;
using Intuit.Spc.Foundations.PrimarySpecific.Config;
using Xunit;
using static Intuit.Spc.Foundations.Primary.Config.Tests.TestSupport;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class ConfigUtilsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own random temporary
		/// folder, created in the constructor and deleted with its files in Dispose.
		/// </summary>
		private readonly string mFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public ConfigUtilsTests()
		{
			Directory.CreateDirectory(mFolder);
		}

		public void Dispose()
		{
			Directory.Delete(mFolder, true);
		}

		/// <summary>
		/// Creates a file of exactly length bytes, zero-filled by SetLength and named after its
		/// length, to probe the size limit.
		/// </summary>
		private string FileOf(long length)
		{
			string fileName = Path.Combine(mFolder, length + ".xml");
			using(FileStream file = File.Create(fileName))
			{
				file.SetLength(length);
			}
			return fileName;
		}

		[Fact]
		public void FileHelpersResolveCheckAndName()
		{
			string appBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

			// The path is trimmed, joined to the application base, and its .. step is resolved.
			Assert.Equal(Path.GetFullPath(Path.Combine(appBase, "conf/app.xml")),
				SpcfConfigUtils.GetConfigurationFilePath(" conf/../conf/app.xml "));
			SpcfConfigUtils.CheckFileSize(FileOf(10));
			Assert.True(SpcfConfigUtils.IsStringBlank(" \t"));
			Assert.False(SpcfConfigUtils.IsStringBlank(" a "));
			Assert.StartsWith(appBase, SpcfConfigUtils.GetDefaultApplicationConfigurationFile());
			Assert.EndsWith(".exe.config", SpcfConfigUtils.GetDefaultApplicationConfigurationFile());
		}

		[Fact]
		public void ExpandConstantExpandsEveryPlaceholder()
		{
			SpcfInMemoryConfiguration constants = InMemory("host", "db1", "port", "5432");

			Assert.Equal("db1:5432 (db1)", SpcfConfigUtils.ExpandConstant(constants, "$$m.host$$:$$m.port$$ ($$m.host$$)"));
		}

		[Fact]
		public void FileNamesWithTildeAreNotSupported()
		{
			Assert.Throws<NotSupportedException>(() => SpcfConfigUtils.GetConfigurationFilePath("~/app.xml"));
		}

		[Fact]
		public void FilesUpToOneMebibytePass()
		{
			// 1048576 bytes is the largest size that passes; one byte more throws an exception
			// whose message contains the file name.
			SpcfConfigUtils.CheckFileSize(FileOf(1048576));
			string tooBig = FileOf(1048577);

			Assert.Contains(tooBig, Assert.Throws<SpcfConfigFileTooBigException>(() => SpcfConfigUtils.CheckFileSize(tooBig)).Message);
		}

		[Fact]
		public void ExpandConstantKeepsValuesAsTheyAreAndGivesUpOnUnknownConstants()
		{
			SpcfInMemoryConfiguration constants = InMemory("dir", @"C:\cfg", "price", "a$b", "mixed", @"\$1$$");

			Assert.Equal(@"C:\cfg\app.xml", SpcfConfigUtils.ExpandConstant(constants, @"$$m.dir$$\app.xml"));
			Assert.Equal("cost a$b", SpcfConfigUtils.ExpandConstant(constants, "cost $$m.price$$"));
			// Backslashes and dollar signs in values come out literally and are not read as
			// replacement syntax.
			Assert.Equal(@"[\$1$$]", SpcfConfigUtils.ExpandConstant(constants, "[$$m.mixed$$]"));
			// One unknown constant makes the whole result null, even though m.dir is known.
			Assert.Null(SpcfConfigUtils.ExpandConstant(constants, "$$m.dir$$ $$m.unknown$$"));
			// With no constants configuration the text comes back unchanged.
			Assert.Equal("$$m.dir$$", SpcfConfigUtils.ExpandConstant(null, "$$m.dir$$"));
		}
	}
}
