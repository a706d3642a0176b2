/*
 * Holds static culture settings that registration fills in and that resource lookups read.
 */
using System;
using CodeChops.LightResources.SimpleCulture;

namespace CodeChops.LightResources
{
	internal class LightResourcesService : ILightResourcesService
	{
		public static Func<object, string> CultureToIdentifierTranslator { get; set; } = null!;
		public static string DefaultCultureIdentifier { get; set; } = null!;
		/// <summary>
		/// The current culture is read and translated again on every access, so it follows scope
		/// changes.
		/// </summary>
		public static string CurrentCultureIdentifier => CultureToIdentifierTranslator(CultureScope.Current!.CultureGetter());
	}
}
