/*
 * Configures the culture handling that resources use, as a service-collection extension that adds
 * no services.
 */
using System;
using CodeChops.ImplementationDiscovery;
using CodeChops.MagicEnums;
using Microsoft.Extensions.DependencyInjection;

namespace CodeChops.LightResources;

public static class RegistrationExtensions
{
    public static IServiceCollection AddLightResources<TCulture>(this IServiceCollection services, TCulture defaultCulture, Func<TCulture> currentCultureGetter, Func<TCulture, string> cultureToIdentifierTranslator)
    {
        // The default scope calls the getter again on each lookup, so it follows the current
        // culture.
        CultureScope.SetDefaultScope(new CultureScope(() => currentCultureGetter(), isDefaultScope: true));
        // Scopes hand over their culture as an object, so the translator casts it back to
        // TCulture.
        LightResourcesService.CultureToIdentifierTranslator = (culture) => cultureToIdentifierTranslator((TCulture)culture);
        // The default culture is translated only once, at registration.
        LightResourcesService.DefaultCultureIdentifier = cultureToIdentifierTranslator(defaultCulture);

		return services;
    }
}
