/*
 * Holds the names of the administration module's UI regions as static string fields, so views and
 * navigation code can refer to each region by one shared value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torvitro.HMS.Desktop.AdministrationModule
{
	[ExcludeFromCodeCoverage]
	public class Regions
	{
		public static string NavigationRegion = "Admin.NavigationRegion";
		public static string ContentRegion = "Admin.ContentRegion";
		public static string ContentListRegion = "Admin.ContentListRegion";
		public static string ContentDetailsRegion = "Admin.ContentDetailsRegion";

		/// <summary>
		/// The dictionary regions use a longer prefix than the four general admin regions above.
		/// </summary>
		public static string DictionaryContentListRegion = "AdministrationModule.Dictionaries.ContentListRegion";
		public static string DictionaryContentDetailsRegion = "AdministrationModule.Dictionaries.ContentDetailsRegion";
		public static string DictionaryCommandListRegion = "AdministrationModule.Dictionaries.CommandListRegion";

		/// <summary>
		/// This one uses the dictionaries prefix even though it names a property calendar list.
		/// </summary>
		public static string PropertyCalendarContentListRegion = "AdministrationModule.Dictionaries.PropertyCalendarContentListRegion";
	}
}
