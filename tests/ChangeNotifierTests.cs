/*
 * Checks the change notifier end to end: listeners registered per module id hear whole new
 * configurations and single key changes, and equal configurations call nobody. A listener that
 * throws is dropped and named in the exception that wraps its failure, and removed listeners stay
 * silent. Each test uses its own module id because the provider map lives on the process-wide
 * manager instance.
 */
using System;
using Xunit;
using static Intuit.Spc.Foundations.Primary.Config.Tests.TestSupport;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class ChangeNotifierTests
	{
		/// <summary>
		/// A provider must be registered for the module first, since AddListener refuses module ids
		/// that have none.
		/// </summary>
		private static RecordingListener Listen(string moduleId)
		{
			SpcfConfigurationManager.Instance.ProviderMap.AddProvider(moduleId, new MemoryProvider(false));
			RecordingListener listener = new RecordingListener();
			SpcfConfigurationChangeNotifier.AddListener(moduleId, listener);
			return listener;
		}

		[Fact]
		public void ListenersHearOfNewConfigurationsAndValues()
		{
			RecordingListener listener = Listen("notify-billing");
			ISpcfImmutableConfiguration newConfig = InMemory("rate", "2").ToImmutable();

			SpcfConfigurationChangeNotifier.NotifyConfigurationListeners("notify-billing", InMemory("rate", "1"), newConfig);
			Assert.Equal("notify-billing", listener.ModuleId);
			// The listener receives the very instance that was passed as the new configuration.
			Assert.Same(newConfig, listener.NewConfig);

			SpcfConfigurationChangeNotifier.NotifyConfigurationListeners("notify-billing", "rate", 3);
			Assert.Equal("rate", listener.Key);
			Assert.Equal(3, listener.Value);
			// One call per notification: one for the whole configuration and one for the single
			// key and value.
			Assert.Equal(2, listener.Calls);
		}

		[Fact]
		public void EqualConfigurationsCallNobody()
		{
			RecordingListener listener = Listen("notify-equal");

			// Old and new hold the same entries, so no listener is called.
			SpcfConfigurationChangeNotifier.NotifyConfigurationListeners("notify-equal", InMemory("a", "1"), InMemory("a", "1"));

			Assert.Equal(0, listener.Calls);
		}

		[Fact]
		public void AFailingListenerIsRemovedAndNamedInTheError()
		{
			RecordingListener listener = Listen("notify-failing");
			listener.Failure = new InvalidOperationException("boom");

			SpcfConfigChangeNotificationException e = Assert.Throws<SpcfConfigChangeNotificationException>(
				() => SpcfConfigurationChangeNotifier.NotifyConfigurationListeners("notify-failing", "k", "v"));
			// The second notification does not reach the listener, which its failure removed, so
			// Calls stays at 1.
			SpcfConfigurationChangeNotifier.NotifyConfigurationListeners("notify-failing", "k", "v");

			Assert.Equal(1, listener.Calls);
			Assert.Equal("notify-failing", e.ConfigurationModuleId);
			Assert.Equal(typeof(RecordingListener).FullName, e.ListenerClassName);
			// The listener's own exception is kept as the inner exception, and its message appears
			// after cause= in the wrapper's message.
			Assert.Same(listener.Failure, e.InnerException);
			Assert.Contains("moduleId=notify-failing", e.Message);
			Assert.Contains("listener=" + typeof(RecordingListener).FullName, e.Message);
			Assert.Contains("cause=boom", e.Message);
		}

		[Fact]
		public void RemovedListenersAreNotCalled()
		{
			RecordingListener removed = Listen("notify-remove");
			RecordingListener kept = new RecordingListener();
			SpcfConfigurationChangeNotifier.AddListener("notify-remove", kept);

			SpcfConfigurationChangeNotifier.RemoveListener("notify-remove", removed);
			SpcfConfigurationChangeNotifier.NotifyConfigurationListeners("notify-remove", "k", "v");
			SpcfConfigurationChangeNotifier.RemoveListeners("notify-remove");
			// After RemoveListeners the module has no listeners left, so kept stays at one call.
			SpcfConfigurationChangeNotifier.NotifyConfigurationListeners("notify-remove", "k", "v");

			Assert.Equal(0, removed.Calls);
			Assert.Equal(1, kept.Calls);
		}

		[Fact]
		public void UnregisteredModulesAreRefused()
		{
			SpcfMetaConfigEntryMissingException e = Assert.Throws<SpcfMetaConfigEntryMissingException>(
				() => SpcfConfigurationChangeNotifier.AddListener("notify-unknown", new RecordingListener()));

			// The missing-entry exception reports the module id as its Id.
			Assert.Equal("notify-unknown", e.Id);
		}
	}
}
