/*
 * Checks the layered configuration: reads look at the last added layer first, and writes land only
 * in the last layer. Merged views such as Keys, ConfigurationEntries, Copy and ToImmutable list
 * each key once with its winning value. An aggregate with no layers refuses every member, and
 * Count, unlike the merged views, adds up each layer's own entries.
 */
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Primary.Config.Util;
using Xunit;
using static Intuit.Spc.Foundations.Primary.Config.Tests.TestSupport;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class AggregateConfigurationTests
	{
		[Fact]
		public void LastLayerWinsReadsTakesWritesAndNamesTheModule()
		{
			SpcfInMemoryConfiguration defaults = InMemory("host", "localhost", "port", "80");
			SpcfInMemoryConfiguration site = InMemory("port", "8080");
			site.ModuleID = "site";
			SpcfAggregateConfiguration aggregate = new SpcfAggregateConfiguration();
			aggregate.AddConfiguration(defaults);
			aggregate.AddConfiguration(site);

			// The write goes to site, the last layer, so defaults never gets user.
			aggregate.SetString("user", "admin");

			Assert.Equal(8080, aggregate.GetInteger("port"));
			Assert.Equal("localhost", aggregate.GetString("host"));
			Assert.Equal("admin", site.GetString("user"));
			Assert.False(defaults.ContainsKey("user"));
			// port is held by both layers but Keys lists it once.
			Assert.Equal(new[] { "host", "port", "user" }, ToList(aggregate.Keys).ToArray());
			Assert.Equal("8080", aggregate.ConfigurationEntries.GetItem("port"));
			// Three entries, not four: the merged map holds port once, with site's value 8080.
			Assert.Equal(3, aggregate.ConfigurationEntries.Size);
			Assert.Equal("8080", aggregate.Copy.GetString("port"));
			Assert.Equal("localhost", aggregate.Copy.GetString("host"));
			Assert.Equal("8080", aggregate.ToImmutable().GetString("port"));
			// The snapshot is merged as well, so it counts three keys even though the layers hold
			// four entries between them.
			Assert.Equal(3, aggregate.ToImmutable().Count);
			// The module id read here is the one set on site, the only layer that was given one.
			Assert.Equal("site", aggregate.ModuleID);
		}

		[Fact]
		public void WithoutConfigurationsReadsAndWritesAreRefused()
		{
			SpcfAggregateConfiguration aggregate = new SpcfAggregateConfiguration();

			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.GetString("a"));
			// A default does not help: without layers the read still throws.
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.GetString("a", "default"));
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.Keys);
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.Count);
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.IsEmpty());
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.ConfigurationEntries);
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.Subset("a"));
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.ToImmutable());
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.Copy);
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.ModuleID);
			Assert.Throws<SpcfInvalidOperationException>(() => aggregate.SetString("a", "b"));
		}

		[Fact]
		public void AggregatesCannotBeNested()
		{
			SpcfAggregateConfiguration aggregate = new SpcfAggregateConfiguration();

			// The nested add throws and leaves the layer list empty.
			Assert.Throws<SpcfIllegalArgumentException>(() => aggregate.AddConfiguration(new SpcfAggregateConfiguration()));
			Assert.Equal(0, aggregate.ConfigurationList.Size);
		}

		[Fact]
		public void CountAddsUpAKeyHeldTwiceWhileKeysListItOnce()
		{
			SpcfAggregateConfiguration aggregate = new SpcfAggregateConfiguration();
			aggregate.AddConfiguration(InMemory("x", "1", "y", "2"));
			aggregate.AddConfiguration(InMemory("x", "3"));

			// x is held by both layers, so Count gives 2 + 1 = 3, while Keys lists x and y once
			// each.
			Assert.Equal(3, aggregate.Count);
			Assert.Equal(new[] { "x", "y" }, ToList(aggregate.Keys).ToArray());
		}
	}
}
