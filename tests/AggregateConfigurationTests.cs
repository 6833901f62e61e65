using Intuit.Spc.Foundations.Primary.Config.Util;
using Xunit;

namespace Intuit.Spc.Foundations.Primary.Config.Tests
{
	public class AggregateConfigurationTests
	{
		[Fact]
		public void LaterLayerWinsOnReads()
		{
			SpcfInMemoryConfiguration defaults = new SpcfInMemoryConfiguration();
			defaults.SetString("host", "localhost");
			defaults.SetInteger("port", 80);
			SpcfInMemoryConfiguration site = new SpcfInMemoryConfiguration();
			site.SetInteger("port", 8080);
			SpcfAggregateConfiguration aggregate = new SpcfAggregateConfiguration();
			aggregate.AddConfiguration(defaults);
			aggregate.AddConfiguration(site);

			Assert.Equal(8080, aggregate.GetInteger("port"));
			Assert.Equal("localhost", aggregate.GetString("host"));
		}
	}
}
