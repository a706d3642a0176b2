/*
 * Registers the resources with en, a getter for the current UI culture and a function that gives a
 * type suffix. It then prints Hello, prints it again inside an nl-NL culture scope, and prints a
 * welcome formatted with a name through IStringLocalizer.
 */
using System.Globalization;
using CodeChops.LightResources;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;

CultureInfo.CurrentUICulture = new CultureInfo("en");
// The last function turns a culture into a suffix: nl-NL has the two-letter name nl, which gives
// NL, naming GreetingResourceNL.
new ServiceCollection()
	.AddLightResources(new CultureInfo("en"), () => CultureInfo.CurrentUICulture, culture => culture.TwoLetterISOLanguageName.ToUpperInvariant())
	.InitializeProxyImplementations();

Console.WriteLine(GreetingResource.Hello);

using (new CultureScope(new CultureInfo("nl-NL")))
{
	Console.WriteLine(GreetingResource.Hello);
}

IStringLocalizer<GreetingResource> localizer = new GreetingResource();
Console.WriteLine(localizer["Welcome", "Ada"]);

/// <summary>
/// The texts for any language.
/// </summary>
public record GreetingResource : Resource<GreetingResource, ResourceEnum>
{
	public static string Hello => CreateMember("Hello");
	public static string Welcome => CreateMember("Welcome, {0}!");
}

/// <summary>
/// The Dutch texts.
/// </summary>
public record GreetingResourceNL : Resource<GreetingResourceNL, ResourceEnum>
{
	public static string Hello { get; } = CreateMember("Hallo");
}
