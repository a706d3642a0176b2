// Stand-in for the Architect.DomainModeling package, which no registry here serves: only the
// members that CodeChops.LightResources calls.
namespace Architect.DomainModeling;

/// <summary>
/// Marks a value object that wraps a single value of <typeparamref name="TValue"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class WrapperValueObjectAttribute<TValue> : Attribute
{
}

/// <summary>
/// A value object that wraps a single value of <typeparamref name="TValue"/>.
/// </summary>
public abstract class WrapperValueObject<TValue>
{
	/// <summary>
	/// How a wrapped string is compared.
	/// </summary>
	protected virtual StringComparison StringComparison => StringComparison.Ordinal;
}

/// <summary>
/// A domain object that is (de)serialized as its underlying value.
/// </summary>
public interface ISerializableDomainObject<TModel, TUnderlying>
{
	TUnderlying Serialize();

	static abstract TModel Deserialize(TUnderlying value);
}
