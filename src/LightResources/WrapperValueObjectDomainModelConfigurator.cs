/*
 * Registers the package's three string wrapper types with the domain-modeling configurator, each
 * with default arguments.
 */
using System.Runtime.CompilerServices;
using Architect.DomainModeling;
using Architect.DomainModeling.Configuration;
using static Architect.DomainModeling.Configuration.IWrapperValueObjectConfigurator;

namespace CodeChops.LightResources
{
	/// <summary>
	/// Configures the wrapper types for this package.
	/// </summary>
    public static class WrapperValueObjectDomainModelConfigurator
    {
        /// <summary>
        /// Call this during domain-model configuration so that LanguageCode, CountryCode and
        /// CultureCode are known as string wrappers, for example for conversions.
        /// </summary>
        public static void ConfigureWrapperValueObjects(IWrapperValueObjectConfigurator configurator)
        {
            // A new Args instance with no settings changed is passed for each type.
            configurator.ConfigureWrapperValueObject<LanguageCode, string>(new Args());
            configurator.ConfigureWrapperValueObject<CodeChops.LightResources.SimpleCulture.CountryCode, string>(new Args());
            configurator.ConfigureWrapperValueObject<CodeChops.LightResources.SimpleCulture.CultureCode, string>(new Args());
        }
    }
}
