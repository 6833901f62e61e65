using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
	/// <summary>
	/// Provides access to the framework's core mechanism for providing notification to
	/// interested consumers of <em>changes only</em> of configuration values. It also provides the
	/// ability to register <code>ISpcfConfigurationChangeListener</code>.
	/// </summary>

	public class SpcfConfigurationChangeNotifier
	{
		/// <summary>
		/// Listener lists are kept per module id and shared across the whole process.
		/// </summary>
		private static readonly SpcfFactory Factory = SpcfFactory.Instance;
		private static readonly SpcfHashMap<string, SpcfList<ISpcfConfigurationChangeListener>> Listeners = Factory.CreateHashMap<string, SpcfList<ISpcfConfigurationChangeListener>>();

		/// <summary>
		/// Adds the given <code> listener </code> to the notification queue for notifications for the
		/// given <code> module </code>
		/// </summary>
		/// <param name="listener"> the listener responsible for handling any notifications </param>
		public static void AddListener(string moduleId, ISpcfConfigurationChangeListener listener)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			// Registration is refused for module ids the configuration manager does not know.
			CheckModuleIdExists(moduleId);
			// The map and the per-module lists are changed only while holding the lock on
			// Listeners.
			lock(Listeners) {
				SpcfList<ISpcfConfigurationChangeListener> listeners = Listeners.GetItem(moduleId);
				if(listeners == null)
				{
					// The list is created on the first registration for a module; adding the same
					// listener twice leads to two notifications.
					listeners = Factory.CreateArrayList<ISpcfConfigurationChangeListener>();
					Listeners.Add(moduleId, listeners);
				}
				listeners.Add(listener);
			}
		}

		/// <summary>
		/// Removes the listener associated with the <code>moduleId</code> from the notification queue for any
		/// future configuration changes.
		/// </summary>
		/// <param name="listener"> the listener to be removed from the notification queue </param>
		public static void RemoveListener(string moduleId, ISpcfConfigurationChangeListener listener)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			CheckModuleIdExists(moduleId);
			lock(Listeners) {
				SpcfList<ISpcfConfigurationChangeListener> listeners = Listeners.GetItem(moduleId);
				if(listeners != null)
				{
					listeners.Remove(listener);
				}
			}
		}

		/// <summary>
		/// Removes all listeners associated with the <code> moduleId </code> from the notification queue.
		/// </summary>
		public static void RemoveListeners(string moduleId)
		{
			CheckModuleIdExists(moduleId);
			lock(Listeners) {
				Listeners.Remove(moduleId);
			}
		}

		/// <summary>
		/// Goes through the list of registered <code> ISpcfConfigurationChangeListener </code> and calls
		/// their <em>Listener.OnChange( moduleId, newValue ) </em> when they are registered with
		/// <code>AddListener(moduleId,listener) </code>
		/// </summary>
		public static void NotifyConfigurationListeners(string moduleId, ISpcfImmutableConfiguration oldConfig, ISpcfImmutableConfiguration newConfig)
		{
			SpcfParamValidator.CheckIsNotNull(moduleId, "moduleId");

			// If the configurations are the same, there is no need to notify the listeners.
			if(SpcfConfigurationComparator.AreEqual(oldConfig, newConfig))
			{
				return;
			}

			// The lookup runs under the lock.
			SpcfList<ISpcfConfigurationChangeListener> listeners;
			lock(Listeners)
			{
				listeners = Listeners.GetItem(moduleId);
			}
			if(listeners != null)
			{
				lock(Listeners)
				{
					ISpcfIterator<ISpcfConfigurationChangeListener> listItr = listeners.Iterator;
					while(listItr.HasNext())
					{
						ISpcfConfigurationChangeListener listener = listItr.Next();
						try
						{
							// Listeners are called while the global lock is held, so a slow
							// listener blocks registration for every module.
							listener.OnChange(moduleId, newConfig);
						}
						catch(Exception e)
						{ // need to only catch exceptions here to hide bad consumer's use
										// of the notification framework.
							listeners.Remove(listener);
							throw new SpcfConfigChangeNotificationException(SpcfClass.ClassNameForObject(listener), moduleId, "A configuration change listener failed and has been removed from Notifier", e);
						}
					}
				}
			}
		}

		/// <summary>
		/// Goes through the list of registered <code> ISpcfConfigurationChangeListener </code> and calls
		/// their <em>Listener.OnChange( moduleId, configurationKey, newValue ) </em> when they are registered with
		/// <code>AddListener(moduleId,listener) </code>
		/// </summary>
		public static void NotifyConfigurationListeners(string moduleId, string configurationKey, object newValue)
		{
			// Unlike the whole-configuration overload, this overload does not compare values, so
			// every call notifies.
			SpcfParamValidator.CheckIsNotNull(moduleId, "moduleId");
			SpcfList<ISpcfConfigurationChangeListener> listeners;
			lock(Listeners)
			{
				listeners = Listeners.GetItem(moduleId);
			}
			if(listeners != null)
			{
				lock(Listeners)
				{
					ISpcfIterator<ISpcfConfigurationChangeListener> listItr = listeners.Iterator;
					while(listItr.HasNext())
					{
						ISpcfConfigurationChangeListener listener = listItr.Next();
						try
						{
							listener.OnChange(moduleId, configurationKey, newValue);
						}
						catch(Exception e)
						{ // need to only catch exceptions here to hide bad consumer's use
										// of the notification framework.
							listeners.Remove(listener);
							throw new SpcfConfigChangeNotificationException(SpcfClass.ClassNameForObject(listener), moduleId, "A configuration change listener failed and has been removed from Notifier", e);
						}
					}
				}
			}
		}

		/// <summary>
		/// Throws a missing-entry exception naming the module when no provider is registered for
		/// it.
		/// </summary>
		private static void CheckModuleIdExists(string moduleId)
		{
			if(!SpcfConfigurationManager.Instance.HasModuleId(moduleId))
			{
				throw new SpcfMetaConfigEntryMissingException(moduleId, "Missing provider for module '" + moduleId + "'.");
			}
		}
	}
}
