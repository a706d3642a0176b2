using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CodeChops.ImplementationDiscovery;
using CodeChops.MagicEnums;
using CodeChops.MagicEnums.Core;
using Microsoft.Extensions.Localization;

namespace CodeChops.LightResources;

/// <inheritdoc cref="IResource"/>
public abstract partial record Resource<TSelf, TResourceEnum> :
	MagicStringEnum<TSelf>,
	IResource,
	IStringLocalizer<TSelf>
	where TSelf : MagicStringEnum<TSelf>, IResource
	where TResourceEnum : MagicEnumCore<ResourceEnum, DiscoveredObject<IResource>>, IMagicEnumCore<ResourceEnum, DiscoveredObject<IResource>>, IImplementationsEnum<IResource>, IInitializable
{
	/// <summary>
	/// Records compare EqualityContract in Equals, and here every derived resource type reports the
	/// same generic base type.
	/// </summary>
	protected override Type EqualityContract => typeof(Resource<TSelf, TResourceEnum>);

	private static string DefaultResourceName { get; }
	private static string ThisResourceName { get; }
	private static string ThisLanguageCode { get; }

	/// <summary>
	/// A resource for one culture is named after the resource for any language, followed by that
	/// culture's identifier: ButtonResourceFR beside ButtonResource. Reading every static string
	/// property creates the members, also those behind `=>` properties, before the first lookup.
	/// </summary>
	static Resource()
	{
		ThisResourceName = typeof(TSelf).Name;
		DefaultResourceName = TResourceEnum.GetMembers()
			.Select(resource => resource.Name)
			.Where(name => name.Length < ThisResourceName.Length && ThisResourceName.StartsWith(name, StringComparison.Ordinal))
			.MaxBy(name => name.Length) ?? ThisResourceName;
		ThisLanguageCode = DefaultResourceName == ThisResourceName
			? LightResourcesService.DefaultCultureIdentifier
			: ThisResourceName[DefaultResourceName.Length..];

		foreach (var property in typeof(TSelf).GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(property => property.PropertyType == typeof(string)))
			property.GetValue(null);
	}

	// We can just forward the implementation to the default implementations of MagicStringEnum.
	/// <exception cref="ArgumentException">Multiple members exist with the same name.</exception><exception cref="ArgumentNullException" />
	protected static new string CreateMember(string value, Func<TSelf>? memberCreator = null, [CallerMemberName] string? name = null) 
		=> GetOrCreateMember(value, name, memberCreator);

	/// <exception cref="ArgumentException">Multiple members exist with the same name.</exception><exception cref="ArgumentNullException" />
	protected static string CreateMember<TMember>(Func<TMember>? memberCreator = null, string? value = null, [CallerMemberName] string? name = null) where TMember : TSelf 
		=> MagicStringEnum<TSelf>.GetOrCreateMember(name, value, memberCreator)!;

	/// <exception cref="ArgumentNullException" />
	protected static string GetOrCreateMember(string name) 
		=> GetOrCreateMember(name: name!, value: name);

	/// <summary>
	/// Registers this resource's own member. The resource for any language then gives the current
	/// culture's text, where that differs.
	/// </summary>
	private static string GetOrCreateMember(string value, string? name, Func<TSelf>? memberCreator = null)
	{
		var member = MagicStringEnum<TSelf>.GetOrCreateMember(name, value, memberCreator);
		return DefaultResourceName == ThisResourceName ? GetSingleMember(member.Name) : member;
	}

	/// <summary>
	/// Retrieves the localized string for this resource.
	/// Thre resource can be specific for this language (found e.g. in `resources/nl/Resources.partner.json`),
	/// or it can be for any language (found in `resources/Resources.partner.json`).
	/// Culture-specific resources are preferred.
	/// Throws an exception when no such resource exists.
	/// </summary>
	public static string GetSingleMember([CallerMemberName] string name = null!)
	{
        // The name comes from CallerMemberName, so a static property calling GetSingleMember()
        // looks up a member named after itself.
        if (!TryGetSingleMember(name!, out IMagicEnum<string>? member))
        {
            // The message is built only on failure, so the current culture is read only then.
            throw new InvalidOperationException($"Unable to retrieve resource {name} for {ThisResourceName} (or {DefaultResourceName + LightResourcesService.CurrentCultureIdentifier}).");
        }

		// The found member is cast to IMember<string> to read its string value.
		return ((IMember<string>)member).Value;
    }
	
	/// <inheritdoc cref="GetSingleMember"/>
	public static bool TryGetSingleMember(string name, [NotNullWhen(true)] out TSelf? member)
	{
		if (!TryGetSingleMember(name!, out IMagicEnum<string>? _))
		{
			member = default;
			return false;
		}

		// The lookup may give the current culture's member, of another type: this resource's own
		// member is given instead.
		return MagicStringEnum<TSelf>.TryGetSingleMember(name, out member);
	}

	/// <summary>
	/// Looks the member up in the resource for the current culture, where that is another one, else
	/// in this resource.
	/// </summary>
	private static bool TryGetSingleMember(string name, [NotNullWhen(true)] out IMagicEnum<string>? member)
	{
		var cultureIdentifier = LightResourcesService.CurrentCultureIdentifier;
		if (cultureIdentifier != ThisLanguageCode && TResourceEnum.TryGetSingleMember(DefaultResourceName + cultureIdentifier, out var cultureResource))
		{
			// The resource is known by its type alone. Its GetMembers runs its static constructor
			// first, which creates its members.
			var cultureMembers = (IEnumerable<IMember<string>>)typeof(Resource<,>).MakeGenericType(cultureResource.Value.Type, typeof(TResourceEnum))
				.GetMethod(nameof(GetMembers), Type.EmptyTypes)!.Invoke(null, null)!;
			member = cultureMembers.FirstOrDefault(cultureMember => cultureMember.Name == name) as IMagicEnum<string>;
			if (member is not null)
				return true;
		}

		member = MagicStringEnum<TSelf>.TryGetSingleMember(name, out var ownMember) ? ownMember : null;
		return member is not null;
	}

	/// <summary>
	/// Returns the total number of members, including all shared values.
	/// </summary>
	public static int GetMemberCount() => MagicStringEnum<TSelf>.GetMemberCount();


	/// <summary>
	/// Returns the number of unique values.
	/// </summary>
	public static int GetUniqueValueCount() => MagicStringEnum<TSelf>.GetUniqueValueCount();


	/// <summary>
	/// Retrieves all members.
	/// </summary>
	public static IEnumerable<TSelf> GetMembers() => MagicStringEnum<TSelf>.GetMembers();


	/// <summary>
	/// Retrieves the values of all members.
	/// Can contain duplicates.
	/// </summary>
	public static IEnumerable<string> GetValues() => MagicStringEnum<TSelf>.GetValues();


	/// <summary>
	/// Retrieves all members that have the specified value.
	/// </summary>
	public static IEnumerable<TSelf> GetMembers(string memberValue) => MagicStringEnum<TSelf>.GetMembers(memberValue);

	/// <summary>
	/// A member with a null value is listed under its own name.
	/// </summary>
	public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
		=> Resource<TSelf, TResourceEnum>.GetMembers().Select(member => new LocalizedString(member.Name, member.Value ?? member.Name));

	/// <summary>
	/// An unknown name throws InvalidOperationException rather than giving a LocalizedString
	/// flagged as not found.
	/// </summary>
	public LocalizedString this[string name] => new(name, Resource<TSelf, TResourceEnum>.GetSingleMember(name));

	/// <summary>
	/// The resource value is the format string, e.g. "{0} items" with argument 3 gives "3 items";
	/// too few arguments throws FormatException.
	/// </summary>
	public LocalizedString this[string name, params object[] arguments] => new(name, string.Format(Resource<TSelf, TResourceEnum>.GetSingleMember(name), arguments));
}
