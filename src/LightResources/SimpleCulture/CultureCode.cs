using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using Architect.DomainModeling;
using Architect.DomainModeling.Conversions;

#pragma warning disable CA1307 // Specify StringComparison for clarity

namespace CodeChops.LightResources.SimpleCulture;

/// <summary>
/// A culture code: a language code, an optional script and a country code, with - between them.
/// </summary>
[WrapperValueObject<string>]
[JsonConverter(typeof(CultureCode.JsonConverter))]
[Newtonsoft.Json.JsonConverter(typeof(CultureCode.NewtonsoftJsonConverter))]
public sealed partial class CultureCode : WrapperValueObject<string>, IComparable<CultureCode>, IEquatable<CultureCode>, ISpanFormattable, ISpanParsable<CultureCode>, IUtf8SpanFormattable, IUtf8SpanParsable<CultureCode>, ISerializableDomainObject<CultureCode, string>
{
	/// <summary>
	/// Lowercase 2–3 letter language, optional 4-letter script in any case, optional uppercase 2–3
	/// letter region. "en-US", "zh-Hant-TW" and "en" all match, while "EN-us" does not. Unlike
	/// CountryCode, case is enforced here.
	/// </summary>
	[System.Text.RegularExpressions.GeneratedRegex("^[a-z]{2,3}(?:-[a-zA-Z]{4})?(?:-[A-Z]{2,3})?$")]
	private static partial System.Text.RegularExpressions.Regex ValidationRegex();

	/// <inheritdoc />
	protected override StringComparison StringComparison => StringComparison.OrdinalIgnoreCase;

	/// <summary>
	/// A string with [culture] with - between them.
	/// </summary>
	public CultureCode(string value)
	{
		// Splitting on '-' gives ["en", "US"] for "en-US" and ["zh", "Hant", "TW"] for
		// "zh-Hant-TW". The region, where there is one, is the last segment: a script has 4 letters.
		var splitCode = value.Split('-').ToList();

		// A null value throws on Split before this check is reached.
		if (!ValidationRegex().Match(value).Success)
			throw new ArgumentException($"Invalid language code: {value}");

		// Building the parts runs the LanguageCode and CountryCode constructors, so their format
		// checks also apply to the segments.
		this.LanguageCode = new(splitCode[0]);
		this.CountryCode = splitCode.Count > 1 && splitCode[^1].Length != 4 ? new(splitCode[^1]) : null;
		// The full string is stored unchanged, and equality compares it ignoring case.
		this.Value = value;
	}

	public LanguageCode LanguageCode { get; }

	/// <summary>
	/// Null where the code names no region, as in "en" or "zh-Hant".
	/// </summary>
	public CountryCode? CountryCode { get; }

	#region Stronglytype to string
	/// <inheritdoc />
	public string Value { get; private init; }

	/// <inheritdoc />
	public override sealed string ToString() => this.Value;

	/// <inheritdoc cref="ObjectExtensions.GetHashCode_ProvidedByHandCodeTemplate_DomainModeling"/>
	public sealed override int GetHashCode() => this.Value?.GetHashCode(this.StringComparison) ?? default;

	/// <inheritdoc />
	public sealed override bool Equals(object? other) => other is CultureCode otherStronglyTyped && this.Equals(otherStronglyTyped);

	/// <inheritdoc cref="ObjectExtensions.EqualsStronglyTyped_ProvidedByHandCodeTemplate_DomainModeling(ValueObject, ValueObject)"/>
	public bool Equals(CultureCode? other) => other is not null && string.Equals(this.Value, other.Value, this.StringComparison);

	/// <inheritdoc cref="CompareToStronglyTyped_ProvidedByHandCodeTemplate_DomainModeling"/>
	public int CompareTo(CultureCode? other)
	{
		// A null other sorts before any instance.
		if (other is null)
			return 1;

		// The order is by the whole string, ignoring case. "en-GB" sorts before "en-US", and "en"
		// sorts before both because it is a prefix.
		return string.Compare(this.Value, other.Value, this.StringComparison);
	}

	/// <inheritdoc />
	string ISerializableDomainObject<CultureCode, string>.Serialize() => this.Value;

	/// <inheritdoc />
	static CultureCode ISerializableDomainObject<CultureCode, string>.Deserialize(string value) => new(value);

	#region Operators
	/// <summary>
	/// Checks whether the two instances are strong equal.
	/// </summary>
	public static bool operator ==(CultureCode? left, CultureCode? right) => left is not null ? left.Equals(right) : right is null;

	/// <summary>
	/// Checks whether the two instances are strong unequal.
	/// </summary>
	public static bool operator !=(CultureCode? left, CultureCode? right) => !(left == right);

	/// <summary>
	/// Checks whether <paramref name="left"/> is greater than <paramref name="right"/>.
	/// </summary>
	public static bool operator >(CultureCode? left, CultureCode? right) => left is not null && left.CompareTo(right) > 0;

	/// <summary>
	/// Checks whether <paramref name="left"/> is less than <paramref name="right"/>.
	/// </summary>
	public static bool operator <(CultureCode? left, CultureCode? right) => left is not null ? left.CompareTo(right) < 0 : right is not null;

	/// <summary>
	/// Checks whether <paramref name="left"/> is greater than <paramref name="right"/> or equal to it.
	/// </summary>
	public static bool operator >=(CultureCode? left, CultureCode? right) => !(left < right);

	/// <summary>
	/// Checks whether <paramref name="left"/> is less than <paramref name="right"/> or equal to it.
	/// </summary>
	public static bool operator <=(CultureCode? left, CultureCode? right) => !(left > right);

	/// <summary>
	/// Explicitly converts the provided value into the wrapping strongly typed value, or null (string).
	/// </summary>
	[return: NotNullIfNotNull(nameof(value))]
	public static explicit operator CultureCode?(string? value) => value is not null
		? new(value)
		: null;

	/// <summary>
	/// Unwraps the contained value, returning null if the instance is null.
	/// </summary>
	[return: NotNullIfNotNull(nameof(instance))]
	public static implicit operator string?(CultureCode? instance) => instance?.Value;
#endregion

#region ISpanFormattable/ISpanParsable
	/// <inheritdoc />
	public string ToString(string? format, IFormatProvider? formatProvider) => FormattingHelper.ToString(this.Value, format, formatProvider);

	/// <inheritdoc />
	public bool TryFormat(Span<char> destination, out int charsWritten, ReadOnlySpan<char> format, IFormatProvider? provider) => FormattingHelper.TryFormat(this.Value, destination, out charsWritten, format, provider);

	/// <inheritdoc />
	public static bool TryParse([NotNullWhen(true)] string? s, IFormatProvider? provider, [MaybeNullWhen(false)] out CultureCode result)
	{
		// TryCreate runs the validating constructor; text that it rejects gives false.
		var success = ParsingHelper.TryParse(s, provider, out string? decomposedResult);
		if (success && TryCreate(decomposedResult, out result))
			return true;

		result = null;
		return false;
	}

	/// <inheritdoc />
	public static bool TryParse(ReadOnlySpan<char> s, IFormatProvider? provider, [MaybeNullWhen(false)] out CultureCode result)
	{
		// Span input becomes a string first, then goes through the same validating cast.
		var success = ParsingHelper.TryParse(s, provider, out string? decomposedResult);
		if (success && TryCreate(decomposedResult, out result))
			return true;

		result = null;
		return false;
	}

	/// <summary>
	/// Casts through the validating constructor, giving false where it rejects the text.
	/// </summary>
	private static bool TryCreate(string? value, [MaybeNullWhen(false)] out CultureCode result)
	{
		try
		{
			result = (CultureCode?)value;
			return true;
		}
		catch (ArgumentException)
		{
			result = null;
			return false;
		}
	}

	/// <inheritdoc cref="ISpanParsable{T}.Parse(string,IFormatProvider?)" />
	public static CultureCode Parse(string s, IFormatProvider? provider) => (CultureCode?)ParsingHelper.Parse<string>(s, provider);

	/// <inheritdoc cref="ISpanParsable{T}.Parse(ReadOnlySpan{char},IFormatProvider?)" />
	public static CultureCode Parse(ReadOnlySpan<char> s, IFormatProvider? provider) => (CultureCode?)ParsingHelper.Parse<string>(s, provider);
#endregion

#region IUtf8SpanFormattable/IUtf8SpanParsable
	/// <inheritdoc />
	public bool TryFormat(Span<byte> utf8Destination, out int bytesWritten, ReadOnlySpan<char> format, IFormatProvider? provider) => FormattingHelper.TryFormat(this.Value, utf8Destination, out bytesWritten, format, provider);

	/// <inheritdoc />
	public static bool TryParse(ReadOnlySpan<byte> utf8Text, IFormatProvider? provider, [MaybeNullWhen(false)] out CultureCode result)
	{
		// The UTF-8 bytes are decoded to a string before the validating cast.
		var success = ParsingHelper.TryParse<string>(utf8Text, provider, out string? decomposedResult);
		if (success && TryCreate(decomposedResult, out result))
			return true;

		result = null;
		return false;
	}

	/// <inheritdoc />
	public static CultureCode Parse(ReadOnlySpan<byte> utf8Text, IFormatProvider? provider) => (CultureCode?)ParsingHelper.Parse<string>(utf8Text, provider);
#endregion
	#endregion

#region Serialization
	/// <summary>
	/// System.Text.Json converter. Reading goes through Deserialize, so the resulting instance has
	/// the same parts as one made from the same text.
	/// </summary>
	private sealed class JsonConverter : System.Text.Json.Serialization.JsonConverter<CultureCode>
	{
		public override CultureCode? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			// A JSON null gives a null string here, which is passed on despite the null-forgiving
			// operator.
			var underlyingValue = JsonSerializer.Deserialize<string>(ref reader, options);
			return DomainObjectSerializer.Deserialize<CultureCode, string>(underlyingValue!);
		}

		public override void Write(Utf8JsonWriter writer, CultureCode value, JsonSerializerOptions options)
		{
			var underlyingValue = DomainObjectSerializer.Serialize<CultureCode, string>(value);
			JsonSerializer.Serialize(writer, underlyingValue, options);
		}

		/// <summary>
		/// Dictionary keys use the options' string converter, so key policies configured for
		/// strings carry over.
		/// </summary>
		public override CultureCode ReadAsPropertyName(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			var stringConverter = (System.Text.Json.Serialization.JsonConverter<string>)options.GetConverter(typeof(string));
			var underlyingValue = stringConverter.ReadAsPropertyName(ref reader, typeToConvert, options);
			return DomainObjectSerializer.Deserialize<CultureCode, string>(underlyingValue);
		}

		public override void WriteAsPropertyName(Utf8JsonWriter writer, CultureCode value, JsonSerializerOptions options)
		{
			var stringConverter = (System.Text.Json.Serialization.JsonConverter<string>)options.GetConverter(typeof(string));
			stringConverter.WriteAsPropertyName(writer, DomainObjectSerializer.Serialize<CultureCode, string>(value), options);
		}
	}

	/// <summary>
	/// Newtonsoft.Json counterpart. A null token becomes a null reference.
	/// </summary>
	private sealed class NewtonsoftJsonConverter : Newtonsoft.Json.JsonConverter
	{
		public override bool CanConvert(Type objectType) => objectType == typeof(CultureCode);

		public override object? ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object? existingValue, Newtonsoft.Json.JsonSerializer serializer)
		{
			// For a null token, return early without creating an instance.
			if (reader.Value is null)
				return null;

			var underlyingValue = serializer.Deserialize<string>(reader);
			return DomainObjectSerializer.Deserialize<CultureCode, string>(underlyingValue!);
		}

		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object? value, Newtonsoft.Json.JsonSerializer serializer)
		{
			// Anything that is not a CultureCode, including null, is written as a JSON null.
			var underlyingValue = value is CultureCode instance
				? DomainObjectSerializer.Serialize<CultureCode, string>(instance)
				: null;
			serializer.Serialize(writer, underlyingValue);
		}
	}
#endregion
}
