/*
 * Tests how resource texts follow the culture. The current UI culture and nested CultureScope
 * blocks select ButtonResourceFR for French, and ButtonResource gives the texts it lacks. Further
 * tests cover single-member lookups, the IStringLocalizer view, member counts and the discovered
 * resource enum. Registration runs once in Resources.cs, so no test sets it up.
 */
using System.Globalization;
using Microsoft.Extensions.Localization;

namespace CodeChops.LightResources.Tests;

public class ResourceTests
{
	[Fact]
	public void Texts_FollowTheCurrentCulture()
	{
		Assert.Equal("Cancel", ButtonResource.Cancel);
		Assert.Equal("{0} files", ButtonResource.GetSingleMember("Files"));

		using (new CultureScope(new CultureInfo("fr-FR")))
		{
			Assert.Equal("Annuler", ButtonResource.Cancel);
			// ButtonResourceFR declares no Help, so the English text is expected.
			Assert.Equal("Ask for help", ButtonResource.Help);
			Assert.Equal("Annuler", ButtonResource.GetSingleMember("Cancel"));

			using (new CultureScope(new CultureInfo("en")))
				Assert.Equal("Cancel", ButtonResource.Cancel);

			// The inner en scope has ended, so fr-FR is current again.
			Assert.Equal("Annuler", ButtonResource.Cancel);
		}

		Assert.Equal("Cancel", ButtonResource.Cancel);
	}

	[Fact]
	public void DefaultScope_AsksTheGetterEachTime()
	{
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			// No scope is open, so the culture getter given at registration is read; fr-CA's
			// two-letter name fr still gives the suffix FR.
			CultureInfo.CurrentUICulture = new CultureInfo("fr-CA");
			Assert.Equal("Annuler", ButtonResource.Cancel);
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void Lookups_GiveOwnMembers_AndNameTheMissingOne()
	{
		using var scope = new CultureScope(new CultureInfo("fr-FR"));

		Assert.True(ButtonResource.TryGetSingleMember("Cancel", out var member));
		Assert.Equal("Cancel", member.Value);
		Assert.False(ButtonResource.TryGetSingleMember("Close", out _));

		var exception = Assert.Throws<InvalidOperationException>(() => ButtonResource.GetSingleMember("Close"));
		// The message names both the resource and the French type that was searched.
		Assert.Equal("Unable to retrieve resource Close for ButtonResource (or ButtonResourceFR).", exception.Message);
	}

	[Fact]
	public void StringLocalizer_LocalizesAndFormats()
	{
		IStringLocalizer<ButtonResource> localizer = new ButtonResource();
		Assert.Equal("Cancel", localizer["Cancel"]);

		using (new CultureScope(new CultureInfo("fr-FR")))
		{
			Assert.Equal("3 fichiers", localizer["Files", 3]);
			// Under fr-FR the listing is expected to hold the English base texts.
			Assert.Equal(
				[("Cancel", "Cancel"), ("Files", "{0} files"), ("Help", "Ask for help")],
				localizer.GetAllStrings(false).Select(text => (text.Name, text.Value)).Order());
		}

		// With no argument for {0}, formatting is expected to throw.
		Assert.Throws<FormatException>(() => localizer["Files", []]);
	}

	[Fact]
	public void Members_AreCountedAndListed()
	{
		Assert.Equal(3, ButtonResource.GetMemberCount());
		Assert.Equal(3, ButtonResource.GetUniqueValueCount());
		Assert.Equal(["Ask for help", "Cancel", "{0} files"], ButtonResource.GetValues().Order(StringComparer.Ordinal));
		Assert.Equal("Help", Assert.Single(ButtonResource.GetMembers("Ask for help")).Name);
		Assert.Equal(["Cancel", "Files", "Help"], ButtonResource.GetMembers().Select(member => member.Name).Order());
	}

	[Fact]
	public void ResourceEnum_DiscoversTheResources()
	{
		Assert.Equal(["ButtonResource", "ButtonResourceFR"], ResourceEnum.GetMembers().Select(member => member.Name).Order());
	}
}
