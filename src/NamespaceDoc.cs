/*
 * Declares an empty class in the configuration namespace; it has no members.
 */
namespace Intuit.Spc.Foundations.Primary.Config
{
	class NamespaceDoc
	{
	}
}
