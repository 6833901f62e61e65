/*
 * Checks that two configuration exceptions pass through a binary serialize-and-deserialize round
 * trip with the values they were built with still readable from their properties.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class ExceptionTests
	{
		private static T RoundTrip<T>(T exception)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			using(MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, exception);
				// Serialize leaves the stream positioned at its end, so it is rewound before
				// Deserialize reads the same bytes back.
				stream.Position = 0;
				return (T)formatter.Deserialize(stream);
			}
		}

		[Fact]
		public void SerializationKeepsTheRecordedDetails()
		{
			SpcfConfigConversionException conversion = RoundTrip(new SpcfConfigConversionException("port", "abc", "integer"));
			SpcfConfigChangeNotificationException notification = RoundTrip(
				new SpcfConfigChangeNotificationException("Shop.Listener", "shop", "failed", null));

			Assert.Equal("port", conversion.Id);
			Assert.Equal("abc", conversion.ConfigValue);
			Assert.Equal("integer", conversion.TargetType);
			// The notification exception takes the listener class name before the module id, the
			// reverse of the order checked here.
			Assert.Equal("shop", notification.ConfigurationModuleId);
			Assert.Equal("Shop.Listener", notification.ListenerClassName);
		}
	}
}
