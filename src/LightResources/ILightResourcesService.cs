using System.Globalization;
using CodeChops.LightResources.SimpleCulture;

namespace CodeChops.LightResources;

/// <summary>
/// Implementers supply these as static members, so they are read through a generic type parameter
/// constrained to this interface, not through an instance.
/// </summary>
internal interface ILightResourcesService
{
	/// <summary>
	/// Function that translates a <see cref="CultureInfo"/> to a string identifier.
	/// </summary>
	public static abstract Func<object, string> CultureToIdentifierTranslator { get; }

	/// <summary>
	/// Default culture identifier.
	/// For example; en-US.
	/// </summary>
	public static abstract string DefaultCultureIdentifier { get; }
}
