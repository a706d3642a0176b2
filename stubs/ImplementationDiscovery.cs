// Stand-in for the CodeChops.ImplementationDiscovery package, which no registry here serves: only
// the members that CodeChops.LightResources calls. No source generator runs here, so the
// implementations are found at run time in the loaded assemblies.
using System.Reflection;
using CodeChops.MagicEnums.Core;

namespace CodeChops.ImplementationDiscovery;

/// <summary>
/// The non-abstract implementations of the marked type are discovered.
/// </summary>
[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
public sealed class DiscoverImplementationsAttribute : Attribute
{
}

/// <summary>
/// A type whose static initialization has a visible effect.
/// </summary>
public interface IInitializable
{
	static abstract bool IsInitialized { get; }
}

/// <summary>
/// An enum of the implementations of <typeparamref name="TBase"/>.
/// </summary>
public interface IImplementationsEnum<out TBase>
{
}

/// <summary>
/// A discovered implementation of <typeparamref name="TBase"/>.
/// </summary>
public sealed record DiscoveredObject<TBase>(Type Type);

/// <summary>
/// An enum whose members are the members it declares and, where <typeparamref name="TBase"/> is
/// marked with <see cref="DiscoverImplementationsAttribute"/>, the program's non-abstract
/// implementations of it, each named after its type.
/// </summary>
public abstract record ImplementationsEnum<TSelf, TBase> : MagicEnumCore<TSelf, DiscoveredObject<TBase>>, IImplementationsEnum<TBase>
	where TSelf : ImplementationsEnum<TSelf, TBase>
{
	static ImplementationsEnum()
	{
		if (typeof(TBase).GetCustomAttribute<DiscoverImplementationsAttribute>() is null)
			return;

		var implementations = AppDomain.CurrentDomain.GetAssemblies()
			.SelectMany(GetTypes)
			.Where(type => type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && typeof(TBase).IsAssignableFrom(type));

		foreach (var implementation in implementations)
			GetOrCreateMember(implementation.Name, new DiscoveredObject<TBase>(implementation));
	}

	/// <summary>
	/// The types of an assembly, but for those that can't be loaded.
	/// </summary>
	private static IEnumerable<Type> GetTypes(Assembly assembly)
	{
		try
		{
			return assembly.GetTypes();
		}
		catch (ReflectionTypeLoadException exception)
		{
			return exception.Types.OfType<Type>();
		}
	}
}
