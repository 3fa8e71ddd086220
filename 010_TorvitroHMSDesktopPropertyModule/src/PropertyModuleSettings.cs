using System.Configuration;

namespace Torvitro.HMS.Desktop.PropertyModule
{
    /// <summary>
    /// The user's settings of the property module, kept between sessions.
    /// </summary>
    public sealed class PropertyModuleSettings : ApplicationSettingsBase
    {
        public static PropertyModuleSettings Default { get; } = (PropertyModuleSettings)Synchronized(new PropertyModuleSettings());

        /// <summary>
        /// How much of a booking the room timeline shows (TimelineCompactModeDefinition); full
        /// until the user picks another.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int TimelineCompactMode
        {
            get { return (int)this[nameof(TimelineCompactMode)]; }
            set { this[nameof(TimelineCompactMode)] = value; }
        }
    }
}
