/*
 * Enumerates the discovered IResource implementation types.
 */
using CodeChops.ImplementationDiscovery;

namespace CodeChops.LightResources;

public record ResourceEnum : ImplementationsEnum<ResourceEnum, IResource>, IInitializable
{
	public static bool IsInitialized { get; } = true;
}
