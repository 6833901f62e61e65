/*
 * Checks configuration equality: two configurations are equal when they hold the same keys with
 * equal values, whatever the insertion order. A different count, a different key, a value of
 * another type or a null on either side makes them unequal.
 */
using Intuit.Spc.Foundations.Primary.Config.Util;
using Xunit;
using static Intuit.Spc.Foundations.Primary.Config.Tests.TestSupport;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class ComparatorTests
	{
		[Fact]
		public void EqualEntriesAreEqualAndOneDifferentValueIsNot()
		{
			SpcfInMemoryConfiguration config = InMemory("a", "1", "b", "2");

			Assert.True(SpcfConfigurationComparator.AreEqual(config, InMemory("b", "2", "a", "1")));
			Assert.False(SpcfConfigurationComparator.AreEqual(config, InMemory("a", "1", "b", "3")));
		}

		[Fact]
		public void CountKeysNullsAndValueTypesMatter()
		{
			SpcfInMemoryConfiguration config = InMemory("a", "1", "b", "2");
			SpcfInMemoryConfiguration intFive = new SpcfInMemoryConfiguration();
			intFive.SetInteger("n", 5);
			SpcfInMemoryConfiguration longFive = new SpcfInMemoryConfiguration();
			longFive.SetLong("n", 5L);

			Assert.False(SpcfConfigurationComparator.AreEqual(config, InMemory("a", "1")));
			Assert.False(SpcfConfigurationComparator.AreEqual(config, InMemory("a", "1", "c", "2")));
			Assert.False(SpcfConfigurationComparator.AreEqual(config, null));
			Assert.False(SpcfConfigurationComparator.AreEqual(null, config));
			// int 5 and long 5 count as different values, so the stored type matters, not just the
			// number.
			Assert.False(SpcfConfigurationComparator.AreEqual(intFive, longFive));
		}
	}
}
