using System.Configuration;

namespace Torvitro.HMS.Desktop.Properties
{
	/// <summary>
	/// The user's settings of the desktop program, kept between runs.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		/// <summary>
		/// Name of the theme the user chose; empty for the default look.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Theme
		{
			get { return (string)this[nameof(Theme)]; }
			set { this[nameof(Theme)] = value; }
		}
	}
}
