/*
 * Checks the behaviour of a single configuration: typed getters parse stored strings and fall back
 * to defaults only for absent keys, and setters keep each value's own type. Snapshots and copies
 * stay apart from their source, and Subset strips a prefix. Bad values throw conversion errors
 * that name the key, the value and the target type.
 */
using System;
using System.Linq;
using Intuit.Spc.Foundations.Primary.Config.Util;
using Xunit;
using static Intuit.Spc.Foundations.Primary.Config.Tests.TestSupport;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void TypedReadsConvertValuesAndDefaultsServeAbsentKeys()
		{
			SpcfInMemoryConfiguration config = InMemory("b", "True", "d", "1.5", "f", "2.5", "i", "42",
				"l", "9000000000", "s", "7", "t", "text");

			Assert.True(config.GetBoolean("b"));
			Assert.Equal(1.5, config.GetDouble("d"));
			Assert.Equal(2.5f, config.GetFloat("f"));
			Assert.Equal(42, config.GetInteger("i"));
			Assert.Equal(9000000000L, config.GetLong("l"));
			Assert.Equal((short)7, config.GetShort("s"));
			Assert.Equal("text", config.GetString("t"));
			// GetEntry returns the stored string as it is, without conversion.
			Assert.Equal("42", config.GetEntry("i"));

			Assert.True(config.GetBoolean("x", true));
			Assert.Equal(0.5, config.GetDouble("x", 0.5));
			Assert.Equal(0.25f, config.GetFloat("x", 0.25f));
			Assert.Equal(3, config.GetInteger("x", 3));
			Assert.Equal(4L, config.GetLong("x", 4L));
			Assert.Equal((short)5, config.GetShort("x", (short)5));
			Assert.Equal("none", config.GetString("x", "none"));
			// The default comes back as given, here a boxed int.
			Assert.Equal(6, config.GetEntry("x", 6));
		}

		[Fact]
		public void SettersStoreValuesAndSnapshotsAndCopiesStayApart()
		{
			SpcfInMemoryConfiguration config = new SpcfInMemoryConfiguration();
			// The snapshot of an empty configuration is the shared Empty instance, not a new one.
			Assert.Same(SpcfImmutableConfiguration.Empty, config.ToImmutable());

			config.SetBoolean("b", true);
			config.SetDouble("d", 1.5);
			config.SetFloat("f", 2.5f);
			config.SetInteger("i", 42);
			config.SetLong("l", 9000000000L);
			config.SetShort("s", 7);
			config.SetString("t", "text");
			config.SetEntry("o", 'c');
			// Each value keeps the type it was set with: short 7 stays a short and 'c' stays a
			// char.
			Assert.Equal(new object[] { true, 1.5, 2.5f, 42, 9000000000L, (short)7, "text", 'c' },
				new[] { "b", "d", "f", "i", "l", "s", "t", "o" }.Select(key => config.GetEntry(key)).ToArray());

			ISpcfImmutableConfiguration snapshot = config.ToImmutable();
			ISpcfConfiguration copy = config.Copy;
			config.SetString("t", "changed");
			copy.SetString("extra", "copy only");
			// Changing the map that a snapshot hands out does not change the snapshot itself; the
			// next line checks the same for the shared Empty instance.
			snapshot.ConfigurationEntries.Remove("t");
			SpcfImmutableConfiguration.Empty.ConfigurationEntries.Add("t", "shared");

			Assert.Equal("text", snapshot.GetString("t"));
			// All eight keys set above are still there after the removal attempt.
			Assert.Equal(8, snapshot.Count);
			Assert.Equal("text", copy.GetString("t"));
			Assert.False(config.ContainsKey("extra"));
			Assert.True(SpcfImmutableConfiguration.Empty.IsEmpty());
		}

		[Fact]
		public void SubsetHoldsTheKeysUnderThePrefix()
		{
			SpcfInMemoryConfiguration config = InMemory("db", "main", "db.host", "h1", "dbx", "other");

			ISpcfImmutableConfiguration subset = config.Subset("db");

			// The key equal to the prefix becomes the empty key and db.host becomes host, while
			// dbx is left out because it does not continue with a dot.
			Assert.Equal(new[] { "", "host" }, ToList(subset.Keys).ToArray());
			Assert.Equal("main", subset.GetString(""));
			Assert.Equal("h1", subset.GetString("host"));
		}

		/// <summary>
		/// For integer, 3000000000 is a well-formed number but above the int maximum of 2147483647,
		/// so it also fails to convert.
		/// </summary>
		[Theory]
		[InlineData("double", "abc")]
		[InlineData("float", "abc")]
		[InlineData("integer", "3000000000")]
		[InlineData("long", "abc")]
		[InlineData("short", "abc")]
		public void BadNumbersThrowConversionErrorsNamingKeyValueAndType(string type, string value)
		{
			SpcfInMemoryConfiguration config = InMemory("key1", value);
			Func<object> read =
				type == "double" ? () => config.GetDouble("key1") :
				type == "float" ? () => config.GetFloat("key1") :
				type == "integer" ? () => config.GetInteger("key1") :
				type == "long" ? () => config.GetLong("key1") :
				(Func<object>)(() => config.GetShort("key1"));

			SpcfConfigConversionException e = Assert.Throws<SpcfConfigConversionException>(read);

			Assert.Contains("configKey=key1", e.Message);
			Assert.Contains("configValue=" + value, e.Message);
			// The message names the target type by its lowercase word, followed by a colon.
			Assert.Contains(" to " + type + ":", e.Message);
		}

		[Fact]
		public void BooleanIsTrueOnlyForTrueAndDefaultsDoNotHideBadValues()
		{
			SpcfInMemoryConfiguration config = InMemory("upper", "TRUE", "yes", "yes", "one", "1", "bad", "abc");

			// Only true, in any letter case, reads as true; yes and 1 read as false.
			Assert.True(config.GetBoolean("upper"));
			Assert.False(config.GetBoolean("yes"));
			// A present value is converted even when a default is given, so 1 yields false, not
			// the default true.
			Assert.False(config.GetBoolean("one", true));
			// An unparsable present value throws instead of falling back to the default.
			Assert.Throws<SpcfConfigConversionException>(() => config.GetInteger("bad", 7));
		}

		[Fact]
		public void AbsentKeyWithoutDefaultIsMissing()
		{
			SpcfInMemoryConfiguration config = InMemory("a", "1");
			SpcfAggregateConfiguration aggregate = new SpcfAggregateConfiguration();
			aggregate.AddConfiguration(config);

			Assert.Equal("b", Assert.Throws<SpcfConfigEntryMissingException>(() => config.GetString("b")).Id);
			// The aggregate reports the missing key the same way.
			Assert.Equal("b", Assert.Throws<SpcfConfigEntryMissingException>(() => aggregate.GetInteger("b")).Id);
		}

		[Fact]
		public void SubsetPrefixWithOrWithoutDotSelectsTheSameAndNoMatchIsEmpty()
		{
			SpcfInMemoryConfiguration config = InMemory("db.host", "h1", "db.port", "5432");

			// A prefix given with or without its trailing dot selects the same entries.
			Assert.True(SpcfConfigurationComparator.AreEqual(config.Subset("db"), config.Subset("db.")));
			Assert.Equal(2, config.Subset("db.").Count);
			// No key lies under web, so Subset returns the shared Empty instance.
			Assert.Same(SpcfImmutableConfiguration.Empty, config.Subset("web"));
		}
	}
}
