/*
 * Wraps a two-letter country code string as an immutable value object whose equality, hashing and
 * ordering all ignore letter case. The public constructor and the explicit string cast enforce the
 * two-letter pattern. The TryParse methods check the same pattern first and return false instead
 * of throwing. Formatting and parsing pass the raw string to the library helpers. Both JSON
 * converters turn an instance into its plain string and back through the Serialize and Deserialize
 * pair. Deserialize sets Value through the private parameterless constructor, so text read from
 * JSON becomes the Value exactly as it was read.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using Architect.DomainModeling;
using Architect.DomainModeling.Conversions;

#pragma warning disable CA1307 // Specify StringComparison for clarity

namespace CodeChops.LightResources.SimpleCulture;

/// <summary>
/// A 2-letter country code.
/// </summary>
[WrapperValueObject<string>]
[JsonConverter(typeof(CountryCode.JsonConverter))]
[Newtonsoft.Json.JsonConverter(typeof(CountryCode.NewtonsoftJsonConverter))]
public sealed partial class CountryCode : WrapperValueObject<string>, IComparable<CountryCode>, IEquatable<CountryCode>, ISpanFormattable, ISpanParsable<CountryCode>, IUtf8SpanFormattable, IUtf8SpanParsable<CountryCode>, ISerializableDomainObject<CountryCode, string>
{
	/// <inheritdoc />
	public override string ToString()
		=> this.Value;

	/// <inheritdoc />
	protected override StringComparison StringComparison => StringComparison.OrdinalIgnoreCase;

	/// <summary>
	/// The pattern is anchored, so the whole input must be exactly two ASCII letters of either
	/// case. "us" and "US" both match, while "USA", "u1" and " US" do not. The constructor and
	/// every TryParse overload use this same check.
	/// </summary>
	[System.Text.RegularExpressions.GeneratedRegex("^[a-zA-Z]{2}$")]
	private static partial System.Text.RegularExpressions.Regex ValidationRegex();

	/// <summary>
	/// A 2-letter country code.
	/// </summary>
	public CountryCode(string value)
	{
		// Null, empty or whitespace-only input throws here before the regex runs, so the pattern
		// never sees null.
		ArgumentException.ThrowIfNullOrWhiteSpace(value);
		if (!ValidationRegex().Match(value).Success)
			throw new ArgumentException($"Invalid language code: {value}");

		// The text is kept in the case it was given: "us" stays "us" in Value and ToString, even
		// though it compares equal to "US".
		this.Value = value;
	}

	/// <inheritdoc />
	public string Value { get; private init; }

	/// <summary>
	/// Only Deserialize calls this, filling Value through its init accessor. Until then Value is
	/// null, which is why GetHashCode uses "?.".
	/// </summary>
	[Obsolete("This constructor exists for deserialization purposes only.")]
	private CountryCode()
	{
	}

	/// <inheritdoc cref="ObjectExtensions.GetHashCode_ProvidedByHandCodeTemplate_DomainModeling"/>
	public sealed override int GetHashCode() => this.Value?.GetHashCode(this.StringComparison) ?? default;

	/// <inheritdoc />
	public sealed override bool Equals(object? other) => other is CountryCode otherStronglyTyped && this.Equals(otherStronglyTyped);

	/// <inheritdoc cref="ObjectExtensions.EqualsStronglyTyped_ProvidedByHandCodeTemplate_DomainModeling(ValueObject, ValueObject)"/>
	public bool Equals(CountryCode? other) => other is not null && string.Equals(this.Value, other.Value, this.StringComparison);

	/// <inheritdoc cref="CompareToStronglyTyped_ProvidedByHandCodeTemplate_DomainModeling"/>
	public int CompareTo(CountryCode? other)
	{
		// Any instance sorts after null, so nulls come first in an ascending sort.
		if (other is null)
			return 1;

		// Comparison is ordinal and ignores case, so "de" and "DE" compare as 0, and "at" sorts
		// before "BE".
		return string.Compare(this.Value, other.Value, this.StringComparison);
	}

	/// <inheritdoc />
	string ISerializableDomainObject<CountryCode, string>.Serialize() => this.Value;

	/// <inheritdoc />
	static CountryCode ISerializableDomainObject<CountryCode, string>.Deserialize(string value)
#pragma warning disable CS0618 // Obsolete constructor is intended for deserialization
		=> new() { Value = value };
#pragma warning restore CS0618

#region Operators
	/// <summary>
	/// Checks whether the two instances are strong equal.
	/// </summary>
	public static bool operator ==(CountryCode? left, CountryCode? right) => left is not null ? left.Equals(right) : right is null;

	/// <summary>
	/// Checks whether the two instances are strong unequal.
	/// </summary>
	public static bool operator !=(CountryCode? left, CountryCode? right) => !(left == right);

	/// <summary>
	/// Checks whether <paramref name="left"/> is greater than <paramref name="right"/>.
	/// </summary>
	public static bool operator >(CountryCode? left, CountryCode? right) => left is not null && left.CompareTo(right) > 0;

	/// <summary>
	/// Checks whether <paramref name="left"/> is less than <paramref name="right"/>.
	/// </summary>
	public static bool operator <(CountryCode? left, CountryCode? right) => left is not null ? left.CompareTo(right) < 0 : right is not null;

	/// <summary>
	/// Checks whether <paramref name="left"/> is greater than <paramref name="right"/> or equal to it.
	/// </summary>
	public static bool operator >=(CountryCode? left, CountryCode? right) => !(left < right);

	/// <summary>
	/// Checks whether <paramref name="left"/> is less than <paramref name="right"/> or equal to it.
	/// </summary>
	public static bool operator <=(CountryCode? left, CountryCode? right) => !(left > right);

	/// <summary>
	/// Explicitly converts the provided value into the wrapping strongly typed value, or null (string).
	/// </summary>
	[return: NotNullIfNotNull(nameof(value))]
	public static explicit operator CountryCode?(string? value) => value is not null
		? new(value)
		: null;

	/// <summary>
	/// Unwraps the contained value, returning null if the instance is null.
	/// </summary>
	[return: NotNullIfNotNull(nameof(instance))]
	public static implicit operator string?(CountryCode? instance) => instance?.Value;
#endregion

#region ISpanFormattable/ISpanParsable
	/// <inheritdoc />
	public string ToString(string? format, IFormatProvider? formatProvider) => FormattingHelper.ToString(this.Value, format, formatProvider);

	/// <inheritdoc />
	public bool TryFormat(Span<char> destination, out int charsWritten, ReadOnlySpan<char> format, IFormatProvider? provider) => FormattingHelper.TryFormat(this.Value, destination, out charsWritten, format, provider);

	/// <inheritdoc />
	public static bool TryParse([NotNullWhen(true)] string? s, IFormatProvider? provider, [MaybeNullWhen(false)] out CountryCode result)
	{
		// The helper only produces the string. Malformed input gives false before the cast below
		// runs the validating constructor.
		var success = ParsingHelper.TryParse(s, provider, out string? decomposedResult);
		// IsMatch repeats the constructor's check, so the cast below cannot throw for text that
		// gets this far. For example, "usa" returns false rather than raising an
		// ArgumentException.
		if (success && ValidationRegex().IsMatch(decomposedResult!))
		{
			result = (CountryCode?)decomposedResult;
			return true;
		}

		// On every failing path the out value is null, as MaybeNullWhen(false) allows.
		result = null;
		return false;
	}

	/// <inheritdoc />
	public static bool TryParse(ReadOnlySpan<char> s, IFormatProvider? provider, [MaybeNullWhen(false)] out CountryCode result)
	{
		var success = ParsingHelper.TryParse(s, provider, out string? decomposedResult);
		// This follows the string overload: the span becomes a string, is checked against the
		// pattern, and only then is cast.
		if (success && ValidationRegex().IsMatch(decomposedResult!))
		{
			result = (CountryCode?)decomposedResult;
			return true;
		}

		result = null;
		return false;
	}

	/// <inheritdoc cref="ISpanParsable{T}.Parse(string,IFormatProvider?)" />
	public static CountryCode Parse(string s, IFormatProvider? provider) => (CountryCode?)ParsingHelper.Parse<string>(s, provider);

	/// <inheritdoc cref="ISpanParsable{T}.Parse(ReadOnlySpan{char},IFormatProvider?)" />
	public static CountryCode Parse(ReadOnlySpan<char> s, IFormatProvider? provider) => (CountryCode?)ParsingHelper.Parse<string>(s, provider);
#endregion

#region IUtf8SpanFormattable/IUtf8SpanParsable
	/// <inheritdoc />
	public bool TryFormat(Span<byte> utf8Destination, out int bytesWritten, ReadOnlySpan<char> format, IFormatProvider? provider) => FormattingHelper.TryFormat(this.Value, utf8Destination, out bytesWritten, format, provider);

	/// <inheritdoc />
	public static bool TryParse(ReadOnlySpan<byte> utf8Text, IFormatProvider? provider, [MaybeNullWhen(false)] out CountryCode result)
	{
		// The UTF-8 bytes are decoded to a string before the format check.
		var success = ParsingHelper.TryParse<string>(utf8Text, provider, out string? decomposedResult);
		// The bytes of "NL" decode to "NL", which matches and is wrapped. The bytes of "NLD"
		// decode but fail the pattern, so the method returns false.
		if (success && ValidationRegex().IsMatch(decomposedResult!))
		{
			result = (CountryCode?)decomposedResult;
			return true;
		}

		result = null;
		return false;
	}

	/// <inheritdoc />
	public static CountryCode Parse(ReadOnlySpan<byte> utf8Text, IFormatProvider? provider) => (CountryCode?)ParsingHelper.Parse<string>(utf8Text, provider);
#endregion

#region Serialization
	/// <summary>
	/// This is the System.Text.Json converter picked through the attribute on the class. Every read
	/// and write goes through the string Serialize and Deserialize pair rather than the
	/// constructor.
	/// </summary>
	private sealed class JsonConverter : System.Text.Json.Serialization.JsonConverter<CountryCode>
	{
		public override CountryCode? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			var underlyingValue = JsonSerializer.Deserialize<string>(ref reader, options);
			return DomainObjectSerializer.Deserialize<CountryCode, string>(underlyingValue!);
		}

		public override void Write(Utf8JsonWriter writer, CountryCode value, JsonSerializerOptions options)
		{
			var underlyingValue = DomainObjectSerializer.Serialize<CountryCode, string>(value);
			JsonSerializer.Serialize(writer, underlyingValue, options);
		}

		/// <summary>
		/// This is used when a CountryCode is a dictionary key. The key text is read by the
		/// options' own string converter, so keys are handled the same way plain string keys are.
		/// </summary>
		public override CountryCode ReadAsPropertyName(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			var stringConverter = (System.Text.Json.Serialization.JsonConverter<string>)options.GetConverter(typeof(string));
			var underlyingValue = stringConverter.ReadAsPropertyName(ref reader, typeToConvert, options);
			return DomainObjectSerializer.Deserialize<CountryCode, string>(underlyingValue);
		}

		public override void WriteAsPropertyName(Utf8JsonWriter writer, CountryCode value, JsonSerializerOptions options)
		{
			// The key is written as the plain code, so a dictionary keyed by the code "NL" becomes
			// {"NL": ...}.
			var stringConverter = (System.Text.Json.Serialization.JsonConverter<string>)options.GetConverter(typeof(string));
			stringConverter.WriteAsPropertyName(writer, DomainObjectSerializer.Serialize<CountryCode, string>(value), options);
		}
	}

	/// <summary>
	/// This is the Newtonsoft.Json counterpart, picked through the Newtonsoft attribute on the
	/// class. It also maps values through the Serialize and Deserialize pair.
	/// </summary>
	private sealed class NewtonsoftJsonConverter : Newtonsoft.Json.JsonConverter
	{
		public override bool CanConvert(Type objectType) => objectType == typeof(CountryCode);

		public override object? ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object? existingValue, Newtonsoft.Json.JsonSerializer serializer)
		{
			// A JSON null token has no Value, so it becomes a null CountryCode without Deserialize
			// being called.
			if (reader.Value is null)
				return null;

			var underlyingValue = serializer.Deserialize<string>(reader);
			return DomainObjectSerializer.Deserialize<CountryCode, string>(underlyingValue!);
		}

		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object? value, Newtonsoft.Json.JsonSerializer serializer)
		{
			// Anything that is not a CountryCode, null included, is written as a JSON null.
			var underlyingValue = value is CountryCode instance
				? DomainObjectSerializer.Serialize<CountryCode, string>(instance)
				: null;
			serializer.Serialize(writer, underlyingValue);
		}
	}
#endregion
}
