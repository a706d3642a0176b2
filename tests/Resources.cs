/*
 * Declares English button texts with French texts for two of them, and registers the library for
 * the test assembly through a module initializer.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using CodeChops.LightResources;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CodeChops.LightResources.Tests;

public record ButtonResource : Resource<ButtonResource, ResourceEnum>
{
	public static string Cancel => CreateMember("Cancel");
	/// <summary>
	/// Help is evaluated once at type initialization, unlike the =&gt; properties, which call
	/// CreateMember on each read.
	/// </summary>
	public static string Help { get; } = CreateMember("Ask for help");
	public static string Files => CreateMember("{0} files");
}

public record ButtonResourceFR : Resource<ButtonResourceFR, ResourceEnum>
{
	public static string Cancel { get; } = CreateMember("Annuler");
	public static string Files { get; } = CreateMember("{0} fichiers");
}

/// <summary>
/// Registers the library as a program does at its start, before any test runs.
/// </summary>
internal static class Registration
{
	[ModuleInitializer]
	internal static void Register()
	{
		// DefaultThreadCurrentUICulture is set so that threads without their own culture, such as
		// those that run tests, start in en.
		CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en");
		new ServiceCollection()
			.AddLightResources(new CultureInfo("en"), () => CultureInfo.CurrentUICulture, culture => culture.TwoLetterISOLanguageName.ToUpperInvariant())
			.InitializeProxyImplementations();
	}
}
