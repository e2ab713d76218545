/*
 * Gives the My namespace its entry points by exposing Computer, Application, User, Forms and
 * WebServices as static properties of MyProject. Each property reads GetInstance from its own
 * ThreadSafeObjectProvider field. The provider builds the object with new T() on the first read
 * and then keeps handing back that object. The cache is per thread, so each thread that touches a
 * property gets its own object of that type.
 */
namespace CILibraryforAutoCADSetup.My {
    using Microsoft.VisualBasic;
    
    
    /// <summary>
    ///Module used to define the properties that are available in the My Namespace for consumption.
    ///</summary>
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0")]
    internal sealed partial class MyProject {
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Computer")]
        internal static global::CILibraryforAutoCADSetup.My.MyComputer Computer {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get {
                return m_ComputerObjectProvider.GetInstance;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Application")]
        internal static global::CILibraryforAutoCADSetup.My.MyApplication Application {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get {
                // Main in MyApplication calls Run on this instance, and MySettings.Default
                // attaches its Shutdown handler through it. Both refer to the same object only
                // when they run on the same thread; a read from any other thread builds a second
                // MyApplication.
                return m_AppObjectProvider.GetInstance;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.User")]
        internal static global::Microsoft.VisualBasic.ApplicationServices.User User {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get {
                return m_UserObjectProvider.GetInstance;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Forms")]
        internal static global::CILibraryforAutoCADSetup.My.MyProject.MyForms Forms {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get {
                // MyForms caches the form instances it hands out. Because this holder is itself
                // per thread, a form fetched through Forms on another thread is a separate
                // instance.
                return m_MyFormsObjectProvider.GetInstance;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.WebServices")]
        internal static global::CILibraryforAutoCADSetup.My.MyProject.MyWebServices WebServices {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get {
                return m_MyWebServicesObjectProvider.GetInstance;
            }
        }
        
        /// <summary>
        /// Each provider below is closed over a different T, so no two of them share the
        /// thread-static slot that backs GetInstance.
        /// </summary>
        private static readonly global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyApplication> m_AppObjectProvider = new global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyApplication>();
        
        private static readonly global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyComputer> m_ComputerObjectProvider = new global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyComputer>();
        
        private static readonly global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User>();
        
        private static global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyProject.MyForms> m_MyFormsObjectProvider = new global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyProject.MyForms>();
        
        private static readonly global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyProject.MyWebServices> m_MyWebServicesObjectProvider = new global::CILibraryforAutoCADSetup.My.MyProject.ThreadSafeObjectProvider<global::CILibraryforAutoCADSetup.My.MyProject.MyWebServices>();
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new() {
            
            /// <summary>
            /// Being static inside a generic class, this field has one slot per closed type T, and
            /// ThreadStatic gives each thread its own copy of that slot. Each thread's copy starts
            /// null, which is why creation waits for the first GetInstance on that thread.
            /// </summary>
            [global::System.ThreadStaticAttribute()]
            private static T m_ThreadStaticValue;
            
            internal T GetInstance {
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    // No lock is taken because no other thread can see this slot. The first read
                    // on a thread creates the object, and later reads on the same thread return
                    // that same object.
                    if ((m_ThreadStaticValue == null)) {
                        m_ThreadStaticValue = new T();
                    }
                    return m_ThreadStaticValue;
                }
            }
            
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider() {
            }
        }
    }
}
