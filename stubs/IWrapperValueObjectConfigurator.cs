// Stand-in for the Architect.DomainModeling package, which no registry here serves: only the
// members that CodeChops.LightResources calls.
namespace Architect.DomainModeling.Configuration;

/// <summary>
/// Configures wrapper value objects, e.g. for an ORM; the caller of a configurator method hands
/// one in.
/// </summary>
public interface IWrapperValueObjectConfigurator
{
	void ConfigureWrapperValueObject<TWrapper, TValue>(Args args);

	/// <summary>
	/// The options for one wrapper type; the defaults apply.
	/// </summary>
	public sealed record Args;
}
