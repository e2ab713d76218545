//------------------------------------------------------------------------------
// The application settings of the plug-in (the form Visual Studio's settings designer writes):
// read-only labels and prompts, and two user flags kept between sessions.
//------------------------------------------------------------------------------

namespace prideRa.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" the line selected is")]
        public string sLineSelected {
            get {
                return ((string)(this["sLineSelected"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yes")]
        public string sYes {
            get {
                return ((string)(this["sYes"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("No")]
        public string sNo {
            get {
                return ((string)(this["sNo"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(" not")]
        public string sNot {
            get {
                return ((string)(this["sNot"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DWG File")]
        public string sDwgFile {
            get {
                return ((string)(this["sDwgFile"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SIF Files")]
        public string sSifFiles {
            get {
                return ((string)(this["sSifFiles"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CIF Files")]
        public string sCifFiles {
            get {
                return ((string)(this["sCifFiles"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Project Folders")]
        public string sPrjFolders {
            get {
                return ((string)(this["sPrjFolders"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SOT Files")]
        public string sSotFiles {
            get {
                return ((string)(this["sSotFiles"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DIS Files")]
        public string sDisFiles {
            get {
                return ((string)(this["sDisFiles"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("origins.txt")]
        public string sOriginsFilePath {
            get {
                return ((string)(this["sOriginsFilePath"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("psZipFiles")]
        public string sPsZip {
            get {
                return ((string)(this["sPsZip"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Description")]
        public string sDescription {
            get {
                return ((string)(this["sDescription"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Enterprise")]
        public string sEnterprise {
            get {
                return ((string)(this["sEnterprise"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Catalog Name")]
        public string sCatalogName {
            get {
                return ((string)(this["sCatalogName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Manufacturer")]
        public string sManufacturer {
            get {
                return ((string)(this["sManufacturer"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Product Line")]
        public string sProductLine {
            get {
                return ((string)(this["sProductLine"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Quantities")]
        public string sQuantities {
            get {
                return ((string)(this["sQuantities"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Enter a description")]
        public string sMakeDescription {
            get {
                return ((string)(this["sMakeDescription"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("New Group")]
        public string sNewGroup {
            get {
                return ((string)(this["sNewGroup"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Developer Comment")]
        public string sDevComment {
            get {
                return ((string)(this["sDevComment"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Step 1: select the symbols to replace.")]
        public string sReplacBlockStep1 {
            get {
                return ((string)(this["sReplacBlockStep1"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Step 2: choose the replacement: a catalog part, a block of this drawing or a block from a DWG file.")]
        public string sReplaceBockStep2 {
            get {
                return ((string)(this["sReplaceBockStep2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\nSelect symbols to replace: ")]
        public string pSelectToReplace {
            get {
                return ((string)(this["pSelectToReplace"]));
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isFirstUse {
            get {
                return ((bool)(this["isFirstUse"]));
            }
            set {
                this["isFirstUse"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isUpgraded {
            get {
                return ((bool)(this["isUpgraded"]));
            }
            set {
                this["isUpgraded"] = value;
            }
        }
    }
}
