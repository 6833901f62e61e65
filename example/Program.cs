/*
 * Builds two in-memory layers and stacks them in an aggregate so that the later site layer
 * overrides the defaults. It then prints typed reads, a default for an absent key, a prefix subset
 * and a constant expanded into a path. Keys held only in defaults, such as db.port, still show
 * through the aggregate.
 */
using System;
using Intuit.Spc.Foundations.Primary.Config.Util;
using Intuit.Spc.Foundations.PrimarySpecific.Config;

namespace Intuit.Spc.Foundations.Primary.Config.Example
{
	/// <summary>
	/// Layers two configurations, reads typed values and a subset, and expands a constant.
	/// </summary>
	class Program
	{
		static void Main()
		{
			SpcfInMemoryConfiguration defaults = new SpcfInMemoryConfiguration();
			defaults.SetString("db.host", "localhost");
			defaults.SetInteger("db.port", 5432);
			defaults.SetBoolean("cache.enabled", false);
			SpcfInMemoryConfiguration site = new SpcfInMemoryConfiguration();
			site.SetString("db.host", "db.example.org");
			site.SetBoolean("cache.enabled", true);

			// Add order sets precedence: site is added last and wins, so db.host reads
			// db.example.org and cache.enabled reads true.
			SpcfAggregateConfiguration config = new SpcfAggregateConfiguration();
			config.AddConfiguration(defaults);
			config.AddConfiguration(site);

			Console.WriteLine("db.host       = " + config.GetString("db.host"));
			Console.WriteLine("db.port       = " + config.GetInteger("db.port"));
			Console.WriteLine("cache.enabled = " + config.GetBoolean("cache.enabled"));
			// db.timeout is in neither layer, so the given default 30 is returned.
			Console.WriteLine("db.timeout    = " + config.GetInteger("db.timeout", 30) + " (default)");

			ISpcfImmutableConfiguration db = config.Subset("db");
			Console.WriteLine("Subset(\"db\")  = host " + db.GetString("host") + ", port " + db.GetString("port"));

			SpcfInMemoryConfiguration constants = new SpcfInMemoryConfiguration();
			constants.SetString("home", "/opt/app");
			// The $$m.home$$ placeholder is replaced by the value of home, giving
			// /opt/app/conf/app.xml.
			Console.WriteLine("expanded      = " + SpcfConfigUtils.ExpandConstant(constants, "$$m.home$$/conf/app.xml"));
		}
	}
}
