namespace CILibraryforAutoCADSetup.My {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.10.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static bool addedHandler;
        
        private static global::CILibraryforAutoCADSetup.My.MySettings defaultInstance = ((global::CILibraryforAutoCADSetup.My.MySettings)(global::System.Configuration.SettingsBase.Synchronized(new global::CILibraryforAutoCADSetup.My.MySettings())));
        
        private static global::System.Object addedHandlerLockObject = new global::System.Object();
        
        public MySettings() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private static void AutoSaveSettings(global::System.Object sender, global::System.EventArgs e) {
            if (global::CILibraryforAutoCADSetup.My.MyProject.Application.SaveMySettingsOnExit) {
                global::CILibraryforAutoCADSetup.My.MySettingsProperty.Settings.Save();
            }
        }
        
        public static global::CILibraryforAutoCADSetup.My.MySettings Default {
            get {
                if (!addedHandler) {
                    lock (addedHandlerLockObject) {
                        if (!addedHandler) {
                            global::CILibraryforAutoCADSetup.My.MyProject.Application.Shutdown += AutoSaveSettings;
                            addedHandler = true;
                        }
                    }
                }
                return defaultInstance;
            }
        }
    }
}

namespace CILibraryforAutoCADSetup.My {
    
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class MySettingsProperty {
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::CILibraryforAutoCADSetup.My.MySettings Settings {
            get {
                return global::CILibraryforAutoCADSetup.My.MySettings.Default;
            }
        }
    }
}
