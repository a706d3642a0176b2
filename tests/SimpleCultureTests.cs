/*
 * Tests the language, country and culture code wrappers. It checks which texts they reject and how
 * a culture code splits into a language and an optional country. It also checks that equality,
 * hashing and ordering ignore case while a code keeps its own text. Parsing and formatting are
 * tried with strings, char spans and UTF-8 bytes, along with round trips through both JSON
 * libraries. Two more tests cover SupportedLanguageCodes and the configurator that registers each
 * code type with string as its wrapped value.
 */
using System.Text.Json;
using Architect.DomainModeling.Configuration;
using CodeChops.LightResources.SimpleCulture;
using Newtonsoft.Json;

namespace CodeChops.LightResources.Tests;

public class SimpleCultureTests
{
	[Fact]
	public void Codes_RejectMalformedText()
	{
		Assert.Throws<ArgumentException>(() => new LanguageCode("eng"));
		Assert.Throws<ArgumentException>(() => new CountryCode("n1"));
		Assert.Throws<ArgumentException>(() => new CountryCode(""));
		// CultureCode rejects EN-us, though LanguageCode accepts EN on its own, so the parts of a
		// culture code are checked for case.
		Assert.Throws<ArgumentException>(() => new CultureCode("EN-us"));
		Assert.Throws<ArgumentException>(() => new CultureCode("e"));
		Assert.False(LanguageCode.TryParse("eng", null, out _));
		Assert.False(CountryCode.TryParse("n1", null, out _));
		Assert.False(CultureCode.TryParse("EN-us", null, out _));
		// The span and UTF-8 overloads apply the same rules: the three-letter country USA and the
		// single letter e are both rejected.
		Assert.False(CultureCode.TryParse("en-USA".AsSpan(), null, out _));
		Assert.False(CultureCode.TryParse("e"u8, null, out _));
	}

	/// <summary>
	/// The country is the last part only where one follows; a script part such as Hant is not taken
	/// for a country.
	/// </summary>
	[Theory]
	[InlineData("en-US", "US")]
	[InlineData("zh-Hant-TW", "TW")]
	[InlineData("en", null)]
	[InlineData("zh-Hant", null)]
	public void CultureCode_HasItsParts(string text, string? country)
	{
		var code = new CultureCode(text);

		Assert.Equal(text[..2], code.LanguageCode.Value);
		Assert.Equal(country, code.CountryCode?.Value);
	}

	[Fact]
	public void Codes_EqualIgnoringCase_AndKeepTheirText()
	{
		Assert.Equal(new LanguageCode("en"), new LanguageCode("EN"));
		Assert.Equal(new LanguageCode("en").GetHashCode(), new LanguageCode("EN").GetHashCode());
		// A code keeps the text it was made from, here EN, even though it equals en.
		Assert.Equal("EN", new LanguageCode("EN").ToString());
		Assert.True(new CountryCode("nl") == new CountryCode("NL"));
		Assert.Equal(new CountryCode("nl").GetHashCode(), new CountryCode("NL").GetHashCode());
		Assert.Equal("NL", (string?)new CountryCode("NL"));
		// The script part of a culture code is compared ignoring case as well.
		Assert.True(new CultureCode("zh-hant-TW") == new CultureCode("zh-Hant-TW"));
		Assert.False(new CultureCode("en-US") != new CultureCode("en-US"));
	}

	[Fact]
	public void Codes_AreOrderedIgnoringCase()
	{
		Assert.True(new CountryCode("de") < new CountryCode("NL"));
		Assert.True(new CountryCode("NL") > new CountryCode("de"));
		Assert.True(null < new CountryCode("de"));
		Assert.True(new CountryCode("nl") >= new CountryCode("NL"));
		Assert.True(new CountryCode("nl") <= new CountryCode("NL"));
		// A culture code without a country sorts before the same language with one; en-GB comes
		// before en-US by the country text.
		Assert.True(new CultureCode("en") < new CultureCode("en-GB"));
		Assert.True(new CultureCode("en-GB") < new CultureCode("en-US"));
		Assert.Equal(1, new CultureCode("en").CompareTo(null));
	}

	[Fact]
	public void Codes_ParseAndFormat()
	{
		Assert.Equal(new LanguageCode("nl"), LanguageCode.Parse("nl", null));
		Assert.Equal(new CountryCode("nl"), CountryCode.Parse("nl".AsSpan(), null));
		Assert.Equal(new CountryCode("nl"), CountryCode.Parse("nl"u8, null));
		Assert.True(CountryCode.TryParse("nl"u8, null, out var country));
		Assert.Equal("TW", CultureCode.Parse("zh-Hant-TW", null).CountryCode!.Value);
		// A null string gives false instead of throwing.
		Assert.False(CultureCode.TryParse((string?)null, null, out _));

		Span<char> chars = new char[5];
		// The buffer holds five chars; nl fills two, so charsWritten is 2.
		Assert.True(country.TryFormat(chars, out var charsWritten, default, null));
		Assert.Equal("nl", chars[..charsWritten].ToString());
		// en-US needs five chars, so a four-char slice fails.
		Assert.False(new CultureCode("en-US").TryFormat(chars[..4], out _, default, null));

		Span<byte> bytes = new byte[5];
		Assert.True(new CultureCode("en-US").TryFormat(bytes, out var bytesWritten, default, null));
		Assert.Equal("en-US"u8.ToArray(), bytes[..bytesWritten].ToArray());
		Assert.Equal("en-US", $"{new CultureCode("en-US")}");
	}

	[Fact]
	public void Codes_RoundTripThroughSystemTextJson()
	{
		var read = System.Text.Json.JsonSerializer.Deserialize<CultureCode>(System.Text.Json.JsonSerializer.Serialize(new CultureCode("en-US")))!;
		Assert.Equal("en", read.LanguageCode.Value);
		Assert.Equal("US", read.CountryCode!.Value);

		var json = System.Text.Json.JsonSerializer.Serialize(new Dictionary<CountryCode, int> { [new CountryCode("nl")] = 1 });
		// As a dictionary key the code is written as its text, and the lookup with NL finds the nl
		// key because keys compare ignoring case.
		Assert.Equal("""{"nl":1}""", json);
		Assert.Equal(1, System.Text.Json.JsonSerializer.Deserialize<Dictionary<CountryCode, int>>(json)![new CountryCode("NL")]);

		// A null code is written as JSON null and read back as null.
		Assert.Equal("null", System.Text.Json.JsonSerializer.Serialize<CultureCode?>(null));
		Assert.Null(System.Text.Json.JsonSerializer.Deserialize<CountryCode>("null"));
	}

	[Fact]
	public void Codes_RoundTripThroughNewtonsoftJson()
	{
		var read = JsonConvert.DeserializeObject<CultureCode>(JsonConvert.SerializeObject(new CultureCode("zh-Hant-TW")))!;
		Assert.Equal("zh", read.LanguageCode.Value);
		Assert.Equal("TW", read.CountryCode!.Value);
		Assert.Equal(new CountryCode("nl"), JsonConvert.DeserializeObject<CountryCode>(JsonConvert.SerializeObject(new CountryCode("nl"))));

		Assert.Equal("null", JsonConvert.SerializeObject((CountryCode?)null));
		Assert.Null(JsonConvert.DeserializeObject<CultureCode>("null"));
	}

	[Fact]
	public void SupportedLanguageCodes_FindsMembersByValueIgnoringCase()
	{
		var dutch = SupportedLanguageCodes.CreateMember(new LanguageCode("nl"));

		Assert.Equal("nl", dutch.Name);
		Assert.Same(dutch, Assert.Single(SupportedLanguageCodes.GetMembers(new LanguageCode("NL"))));
		// A second member for the same code throws.
		Assert.Throws<ArgumentException>(() => SupportedLanguageCodes.CreateMember(new LanguageCode("nl")));
	}

	[Fact]
	public void Configurator_ConfiguresEachCodeWithString()
	{
		var configurator = new RecordingConfigurator();

		// The configurator is expected to be called once for each code type, in this order, each
		// with string as the wrapped type.
		WrapperValueObjectDomainModelConfigurator.ConfigureWrapperValueObjects(configurator);

		Assert.Equal([(typeof(LanguageCode), typeof(string)), (typeof(CountryCode), typeof(string)), (typeof(CultureCode), typeof(string))], configurator.Configured);
	}

	/// <summary>
	/// Records the type arguments of each call in call order and configures nothing.
	/// </summary>
	private sealed class RecordingConfigurator : IWrapperValueObjectConfigurator
	{
		public List<(Type Wrapper, Type Value)> Configured { get; } = [];

		public void ConfigureWrapperValueObject<TWrapper, TValue>(IWrapperValueObjectConfigurator.Args args) => this.Configured.Add((typeof(TWrapper), typeof(TValue)));
	}
}
