using System.Configuration;
using System.Drawing;

namespace kiosco.Properties
{
    /// <summary>
    /// The program's settings: micolor, the colour of its screens.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("DarkSlateGray")]
        public Color micolor
        {
            get { return (Color)this["micolor"]; }
            set { this["micolor"] = value; }
        }
    }
}
