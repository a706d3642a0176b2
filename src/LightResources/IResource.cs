/*
 * Marks resources for implementation discovery and gives them a shared enum of discovered resource
 * types.
 */
using CodeChops.ImplementationDiscovery;
using CodeChops.LightResources;

namespace CodeChops.LightResources;

/// <summary>
/// A language resource.
/// </summary>
[DiscoverImplementations]
public partial interface IResource
{
	/// <summary>
	/// This instance is created once, when the interface's static members are first used.
	/// </summary>
	public static IImplementationsEnum<IResource> ImplementationEnum { get; } = new ResourceEnum();
}
