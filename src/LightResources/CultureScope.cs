/*
 * Holds the culture for resource lookups as an ambient scope, so nested code sees the innermost
 * active scope. If no scope is active, it falls back to a default scope, which
 * RegistrationExtensions installs.
 */
using Architect.AmbientContexts;
using System;

namespace CodeChops.LightResources
{
	public class CultureScope : AmbientScope<CultureScope>
	{
		internal static void SetDefaultScope(CultureScope defaultScope) => AmbientScope<CultureScope>.SetDefaultScope(defaultScope);
		
		public static CultureScope? Current => GetAmbientScope();

		/// <summary>
		/// This is invoked on every lookup, so the culture can change after the scope is created.
		/// </summary>
		public Func<object?> CultureGetter { get; }

		public CultureScope(Func<object?> cultureGetter) : this(cultureGetter, false) { }
		/// <summary>
		/// The given culture is captured once, so every lookup returns that same value.
		/// </summary>
		public CultureScope(object? culture) : this(() => culture, false) { }
		internal CultureScope(Func<object?> cultureGetter, bool isDefaultScope) : base(AmbientScopeOption.ForceCreateNew)
		{
			this.CultureGetter = cultureGetter;

			// The default scope is registered as the fallback rather than activated, so it does
			// not sit on the ambient stack.
			if (!isDefaultScope)
			{
                this.Activate();
            }
        }

		protected override void DisposeImplementation() { }
	}
}
