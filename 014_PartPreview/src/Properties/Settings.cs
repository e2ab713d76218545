/*
 * The preview's user settings: display options kept between sessions (quality, display mode, greyscale,
 * environment, reflections, grid, coordinate icon, generic materials, hardware acceleration, debug mode)
 * and the material browser's last page, offset, page size and list entry.
 */
namespace PartPreview.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdateRequired { get { return ((bool)(this["UpdateRequired"])); } set { this["UpdateRequired"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool lowquality { get { return ((bool)(this["lowquality"])); } set { this["lowquality"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool displaygreyscale { get { return ((bool)(this["displaygreyscale"])); } set { this["displaygreyscale"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool displayenvironment { get { return ((bool)(this["displayenvironment"])); } set { this["displayenvironment"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool displayreflection { get { return ((bool)(this["displayreflection"])); } set { this["displayreflection"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool displaygrid { get { return ((bool)(this["displaygrid"])); } set { this["displaygrid"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool displaycord { get { return ((bool)(this["displaycord"])); } set { this["displaycord"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool usegenericmaterials { get { return ((bool)(this["usegenericmaterials"])); } set { this["usegenericmaterials"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDebug { get { return ((bool)(this["isDebug"])); } set { this["isDebug"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool hardwareacc { get { return ((bool)(this["hardwareacc"])); } set { this["hardwareacc"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int displaymode { get { return ((int)(this["displaymode"])); } set { this["displaymode"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int materialpage { get { return ((int)(this["materialpage"])); } set { this["materialpage"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int materialoffset { get { return ((int)(this["materialoffset"])); } set { this["materialoffset"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int materialsize { get { return ((int)(this["materialsize"])); } set { this["materialsize"] = value; } }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int materiallist { get { return ((int)(this["materiallist"])); } set { this["materiallist"] = value; } }
    }
}
