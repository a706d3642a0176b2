/*
 * Adds a service-collection extension that forces implementation discovery to be set up during
 * service registration.
 */
using CodeChops.LightResources;
using Microsoft.Extensions.DependencyInjection;

namespace CodeChops.ImplementationDiscovery;

public static class ProxyInitializationExtensions
{
	public static IServiceCollection InitializeProxyImplementations(this IServiceCollection services)
	{
		// Reading this property runs the type's static initializers.
		_ = AllDiscoveredImplementations.IsInitialized;
		
		return services;
	}
}
