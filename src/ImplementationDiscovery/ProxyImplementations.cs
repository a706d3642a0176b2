/*
 * Exposes one entry point that forces discovered implementations to be set up before use.
 */
using CodeChops.LightResources;
using Microsoft.Extensions.DependencyInjection;

namespace CodeChops.ImplementationDiscovery;

public static class ProxyImplementations
{
	public static void Initialize() => _ = AllDiscoveredImplementations.IsInitialized;
}
