using CodeChops.MagicEnums;

namespace CodeChops.LightResources.SimpleCulture;

/// <summary>
/// All supported languages in this enum.
/// </summary>
public record SupportedLanguageCodes : MagicCustomEnum<SupportedLanguageCodes, LanguageCode>
{
	/// <summary>
	/// Create an instance of <see cref="SupportedLanguageCodes"/>.
	/// </summary>
	public static SupportedLanguageCodes CreateMember(LanguageCode languageCode)
		=> CreateMember(languageCode, null, languageCode.Value);
}
