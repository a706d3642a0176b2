/*
 * Wraps a two-letter language code, such as 'en', and checks the format when the code is created.
 * Equality and hashing ignore case. Parsing goes through the constructor, while TryParse checks
 * the same pattern first so that it does not throw.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Architect.DomainModeling;
using Architect.DomainModeling.Conversions;
using Newtonsoft.Json;


namespace CodeChops.LightResources;

/// <summary>
/// A localization language code, e.g. 'en'.
/// In a two-letter format.
/// </summary>
[WrapperValueObject<string>]
public sealed partial class LanguageCode : WrapperValueObject<string>, IEquatable<LanguageCode>, IParsable<LanguageCode>
{
    /// <summary>
    /// The pattern accepts exactly two ASCII letters, so 'en' and 'EN' pass but 'eng' or 'e1' fail.
    /// </summary>
    [GeneratedRegex("^[a-zA-Z]{2}$")]
    private static partial Regex ValidationRegex();

    public override string ToString() => this.Value;

    /// <summary>
    /// Both GetHashCode and Equals use this comparison, so 'EN' and 'en' are equal and hash alike.
    /// </summary>
    protected override StringComparison StringComparison => StringComparison.OrdinalIgnoreCase;

    public LanguageCode(string value)
    {
        // This check comes first, so null or blank input throws here and never reaches the regex.
        ArgumentException.ThrowIfNullOrWhiteSpace(value);

        if (!ValidationRegex().Match(value).Success)
        {
            throw new ArgumentException("Invalid language code: " + value);
        }

        // The casing is stored as given, so ToString returns 'EN' for input 'EN' even though it
        // equals 'en'.
        this.Value = value;
    }

    public string Value { get; }

    public override int GetHashCode() => this.Value.GetHashCode(this.StringComparison);

    public override bool Equals(object? other) => other is LanguageCode otherStronglyTyped && this.Equals(otherStronglyTyped);

    public bool Equals(LanguageCode? other) => other is not null && string.Equals(this.Value, other.Value, this.StringComparison);

    /// <inheritdoc />
    public static LanguageCode Parse(string s, IFormatProvider? provider) => new(s);

    /// <summary>
    /// Gives false, rather than throwing, for text that the constructor rejects.
    /// </summary>
    public static bool TryParse([NotNullWhen(true)] string? s, IFormatProvider? provider, [MaybeNullWhen(false)] out LanguageCode result)
    {
        // Null, blank or three-letter input yields false here without reaching the throwing
        // constructor.
        result = s is not null && ValidationRegex().Match(s).Success ? new(s) : null;
        return result is not null;
    }
}
