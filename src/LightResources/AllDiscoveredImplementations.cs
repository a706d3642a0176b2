/*
 * Lists the discovered implementation types, with ResourceEnum as its member, and reports itself
 * initialized once its static initializers have run.
 */
using CodeChops.ImplementationDiscovery;

namespace CodeChops.LightResources;

internal record AllDiscoveredImplementations : ImplementationsEnum<AllDiscoveredImplementations, object>, IInitializable
{
	public static AllDiscoveredImplementations ResourceEnum { get; } = CreateMember(new DiscoveredObject<object>(typeof(ResourceEnum)));
	
	public static void Initialize() { }
	/// <summary>
	/// Reading this from outside the type forces the static initializer for ResourceEnum to run
	/// first.
	/// </summary>
	public static bool IsInitialized { get; } = true;
}
