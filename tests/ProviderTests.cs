/*
 * Tests for the provider map held by the configuration manager singleton, and for the thin proxy
 * that forwards reads and writes to one provider. The map and the change notifier are shared by
 * the whole process, so each test registers under its own module id, and TestSupport turns off
 * parallel test runs. Providers and listeners are the in-memory test doubles from TestSupport.
 */
using Intuit.Spc.Foundations.Primary.Config.Util;
using Xunit;
using static Intuit.Spc.Foundations.Primary.Config.Tests.TestSupport;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class ProviderTests
	{
		[Fact]
		public void ProviderMapKeepsOrderAndUpdatesTheLast()
		{
			SpcfProviderMap map = SpcfConfigurationManager.Instance.ProviderMap;
			MemoryProvider first = new MemoryProvider(false);
			MemoryProvider last = new MemoryProvider(false);
			map.AddProvider("map-orders", first);
			// Two providers under one id are kept in the order they were added, and the last one
			// added is the one handed out for updates.
			map.AddProvider("map-orders", last);

			Assert.Same(first, map.GetProviders("map-orders").GetItem(0));
			Assert.Same(last, map.GetProviders("map-orders").GetItem(1));
			Assert.Same(last, map.GetProviderForUpdate("map-orders"));
			// ModuleIds is an iterator, so it is drained into a list before the membership check.
			Assert.Contains("map-orders", ToList(map.ModuleIds.Iterator));
			Assert.True(SpcfConfigurationManager.Instance.HasModuleId("map-orders"));
		}

		[Fact]
		public void UnknownModulesAreMissingAndOnlyAReadOnlyLastProviderBlocksUpdates()
		{
			SpcfProviderMap map = SpcfConfigurationManager.Instance.ProviderMap;
			map.AddProvider("map-readonly-first", new MemoryProvider(true));
			MemoryProvider writable = new MemoryProvider(false);
			map.AddProvider("map-readonly-first", writable);
			map.AddProvider("map-readonly-last", new MemoryProvider(false));
			// "map-readonly-first" has a read-only provider first and a writable one last, so the
			// writable one is returned. "map-readonly-last" ends with a read-only provider, and
			// the test expects a throw even though a writable provider comes before it.
			map.AddProvider("map-readonly-last", new MemoryProvider(true));

			// Assert.Throws returns the caught exception, so its Id can be checked; for an unknown
			// module it carries the module id.
			Assert.Equal("map-unknown", Assert.Throws<SpcfConfigEntryMissingException>(() => map.GetProviders("map-unknown")).Id);
			Assert.Throws<SpcfConfigEntryMissingException>(() => map.GetProviderForUpdate("map-unknown"));
			Assert.Same(writable, map.GetProviderForUpdate("map-readonly-first"));
			Assert.Throws<SpcfProviderUpdateException>(() => map.GetProviderForUpdate("map-readonly-last"));
		}

		[Fact]
		public void ThinProxyReadsAndWritesThroughItsProviderAndTellsListeners()
		{
			MemoryProvider provider = new MemoryProvider(false);
			SpcfConfigurationManager.Instance.ProviderMap.AddProvider("proxy-shop", provider);
			RecordingListener listener = new RecordingListener();
			SpcfConfigurationChangeNotifier.AddListener("proxy-shop", listener);
			SpcfThinProxyConfiguration proxy = new SpcfThinProxyConfiguration();
			// The proxy is bound straight to the provider. The listener is registered under the
			// same module id the proxy is given, so the change it reports reaches that listener.
			proxy.ConfigurationProvider = provider;
			proxy.ModuleID = "proxy-shop";

			// One write is expected to reach the provider, be read back through the proxy, show up
			// as the only key and be reported to the listener with its key and value.
			proxy.SetInteger("stock", 12);

			Assert.Equal(12, provider.GetEntry("stock"));
			Assert.Equal(12, proxy.GetInteger("stock"));
			Assert.Equal(new[] { "stock" }, ToList(proxy.Keys).ToArray());
			Assert.Equal("proxy-shop", listener.ModuleId);
			Assert.Equal("stock", listener.Key);
			Assert.Equal(12, listener.Value);
		}

		[Fact]
		public void ThinProxyRefusesWritesToAReadOnlyProviderAndAbsentKeys()
		{
			SpcfThinProxyConfiguration proxy = new SpcfThinProxyConfiguration();
			proxy.ConfigurationProvider = new MemoryProvider(true);
			// This module id is never added to the provider map; the proxy works only through the
			// provider set on it.
			proxy.ModuleID = "proxy-readonly";

			// A write to a read-only provider is expected to fail with the meta-entry exception
			// rather than the provider update exception.
			Assert.Throws<SpcfMetaConfigEntryInvalidException>(() => proxy.SetString("a", "b"));
			// MemoryProvider gives null for the absent key, and the proxy is expected to turn that
			// into a missing-entry exception whose Id is the key.
			Assert.Equal("a", Assert.Throws<SpcfConfigEntryMissingException>(() => proxy.GetEntry("a")).Id);
		}
	}
}
