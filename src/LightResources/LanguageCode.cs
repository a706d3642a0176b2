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
public sealed partial class LanguageCode : IParsable<LanguageCode>
{
    /// <summary>
    /// Exactly two ASCII letters of either case, so "en" and "EN" pass and "eng" or "e1" fail.
    /// </summary>
    [GeneratedRegex("^[a-zA-Z]{2}$")]
    private static partial Regex ValidationRegex();

    public override string ToString() => this.Value;

    /// <summary>
    /// Equality ignores case, so "EN" and "en" are equal.
    /// </summary>
    protected override StringComparison StringComparison => StringComparison.OrdinalIgnoreCase;

    public LanguageCode(string value)
    {
        // Null, empty and whitespace input throw here, before the pattern check.
        ArgumentException.ThrowIfNullOrWhiteSpace(value);

        if (!ValidationRegex().Match(value).Success)
        {
            throw new ArgumentException("Invalid language code: " + value);
        }

        this.Value = value;
    }
}
