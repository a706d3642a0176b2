/*
 * Gives back the output when the flag is true or the value is non-null, and null otherwise.
 */
namespace CodeChops.LightResources.Helpers;

internal static class RazorHelpers
{
	public static string? If(bool predicate, string? output) =>
		predicate ? output : null;

	public static string? If(string? value, string? output) =>
		value is not null ? output : null;
}
