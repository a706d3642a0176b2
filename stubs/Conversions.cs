// Stand-in for the Architect.DomainModeling package, which no registry here serves: only the
// members that CodeChops.LightResources calls.
using System.Text;

namespace Architect.DomainModeling.Conversions;

public static class DomainObjectSerializer
{
	public static TUnderlying Serialize<TModel, TUnderlying>(TModel model)
		where TModel : ISerializableDomainObject<TModel, TUnderlying>
		=> model.Serialize();

	public static TModel Deserialize<TModel, TUnderlying>(TUnderlying value)
		where TModel : ISerializableDomainObject<TModel, TUnderlying>
		=> TModel.Deserialize(value);
}

/// <summary>
/// Formats a wrapped string: the string itself, whatever the format.
/// </summary>
public static class FormattingHelper
{
	public static string ToString(string value, string? format, IFormatProvider? formatProvider) => value;

	public static bool TryFormat(string value, Span<char> destination, out int charsWritten, ReadOnlySpan<char> format, IFormatProvider? provider)
	{
		var success = value.AsSpan().TryCopyTo(destination);
		charsWritten = success ? value.Length : 0;
		return success;
	}

	public static bool TryFormat(string value, Span<byte> utf8Destination, out int bytesWritten, ReadOnlySpan<char> format, IFormatProvider? provider)
		=> Encoding.UTF8.TryGetBytes(value, utf8Destination, out bytesWritten);
}

/// <summary>
/// Parses the value that a domain object wraps.
/// </summary>
public static class ParsingHelper
{
	/// <summary>
	/// Null text is not parsed.
	/// </summary>
	public static bool TryParse<T>(string? s, IFormatProvider? provider, out T? result)
		where T : ISpanParsable<T>
	{
		result = default;
		return s is not null && T.TryParse(s, provider, out result);
	}

	public static bool TryParse<T>(ReadOnlySpan<char> s, IFormatProvider? provider, out T? result)
		where T : ISpanParsable<T>
		=> T.TryParse(s, provider, out result);

	public static bool TryParse<T>(ReadOnlySpan<byte> utf8Text, IFormatProvider? provider, out T? result)
		where T : ISpanParsable<T>
		=> T.TryParse(Encoding.UTF8.GetString(utf8Text), provider, out result);

	public static T Parse<T>(string s, IFormatProvider? provider)
		where T : ISpanParsable<T>
		=> T.Parse(s, provider);

	public static T Parse<T>(ReadOnlySpan<char> s, IFormatProvider? provider)
		where T : ISpanParsable<T>
		=> T.Parse(s, provider);

	public static T Parse<T>(ReadOnlySpan<byte> utf8Text, IFormatProvider? provider)
		where T : ISpanParsable<T>
		=> T.Parse(Encoding.UTF8.GetString(utf8Text), provider);
}
