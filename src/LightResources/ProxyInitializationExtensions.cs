/*
 * Adds a service-collection extension that triggers discovered-implementation setup and returns
 * the collection unchanged.
 */
using Microsoft.Extensions.DependencyInjection;

namespace CodeChops.LightResources;

public static class ProxyInitializationExtensions
{
	public static IServiceCollection InitializeProxyImplementations(this IServiceCollection services)
	{
		CodeChops.ImplementationDiscovery.ProxyImplementations.Initialize();
		
		return services;
	}
}
