// Stand-in for the Architect.AmbientContexts package, which no registry here serves: only the
// members that CodeChops.LightResources calls.
namespace Architect.AmbientContexts;

public enum AmbientScopeOption
{
	/// <summary>
	/// The scope is always a new one, never joined to the current one.
	/// </summary>
	ForceCreateNew,
}

/// <summary>
/// A scope that is current for its async flow from Activate until Dispose, after which the scope
/// that was current before it is current again. With none active, the default scope is current.
/// </summary>
public abstract class AmbientScope<T> : IDisposable
	where T : AmbientScope<T>
{
	private static readonly AsyncLocal<T?> CurrentScope = new();
	private static T? DefaultScope { get; set; }

	private T? Parent { get; set; }

	protected AmbientScope(AmbientScopeOption option)
	{
	}

	protected static void SetDefaultScope(T? defaultScope) => DefaultScope = defaultScope;

	protected static T? GetAmbientScope() => CurrentScope.Value ?? DefaultScope;

	protected void Activate()
	{
		this.Parent = CurrentScope.Value;
		CurrentScope.Value = (T)this;
	}

	protected abstract void DisposeImplementation();

	public void Dispose()
	{
		if (CurrentScope.Value == this)
			CurrentScope.Value = this.Parent;

		this.DisposeImplementation();
	}
}
