namespace CILibraryforAutoCADSetup.My {
    using Microsoft.VisualBasic;
    
    
    /// <summary>
    ///Provides access to all forms that have an Instance variable.
    ///</summary>
    internal sealed partial class MyProject {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
        internal sealed class MyForms {
            
            [global::System.ThreadStaticAttribute()]
            private static global::System.Collections.Hashtable m_FormBeingCreated;
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public frmCompleted m_frmCompleted;
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public frmConfirm m_frmConfirm;
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public frmMain m_frmMain;
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public frmUpgrade m_frmUpgrade;
            
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            private static T Create__Instance__<T>(T Instance) where T : global::System.Windows.Forms.Form, new() {
                if ((Instance == null) || Instance.IsDisposed) {
                    if ((m_FormBeingCreated != null)) {
                        if (m_FormBeingCreated.ContainsKey(typeof(T))) {
                            throw new global::System.InvalidOperationException(global::Microsoft.VisualBasic.CompilerServices.Utils.GetResourceString("WinForms_RecursiveFormCreate"));
                        }
                    }
                    else {
                        m_FormBeingCreated = new global::System.Collections.Hashtable();
                    }
                    m_FormBeingCreated.Add(typeof(T), null);
                    try {
                        return new T();
                    }
                    catch (global::System.Reflection.TargetInvocationException ex) when (SetProjectError(ex) && (ex.InnerException != null)) {
                       
                        string innerMessage = global::Microsoft.VisualBasic.CompilerServices.Utils.GetResourceString("WinForms_SeeInnerException", new string[] { ex.InnerException.Message });
                        throw new global::System.InvalidOperationException(innerMessage, ex.InnerException);
                    }
                    finally {
                        m_FormBeingCreated.Remove(typeof(T));
                    }
                }
                else {
                    return Instance;
                }
            }

            /// <remarks>
            ///This is a simple helper to assist in conditional catching.
            ///</remarks>
            private static bool SetProjectError(global::System.Exception e) {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(e);
                return true;
            }
            
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            private void Dispose__Instance__<T>(ref T instance) where T : global::System.Windows.Forms.Form {
                instance.Dispose();
                instance = null;
            }
            
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public MyForms() {
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override bool Equals(object o) {
                return base.Equals(global::System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(o));
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override int GetHashCode() {
                return base.GetHashCode();
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal new global::System.Type GetType() {
                return typeof(global::CILibraryforAutoCADSetup.My.MyProject.MyForms);
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString() {
                return base.ToString();
            }
            
            public frmCompleted frmCompleted {
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    this.m_frmCompleted = Create__Instance__(this.m_frmCompleted);
                    return this.m_frmCompleted;
                }
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                set {
                    if ((value == this.m_frmCompleted)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new global::System.ArgumentException("Property can only be set to Nothing");
                    }
                    this.Dispose__Instance__(ref this.m_frmCompleted);
                }
            }
            
            public frmConfirm frmConfirm {
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    this.m_frmConfirm = Create__Instance__(this.m_frmConfirm);
                    return this.m_frmConfirm;
                }
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                set {
                    if ((value == this.m_frmConfirm)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new global::System.ArgumentException("Property can only be set to Nothing");
                    }
                    this.Dispose__Instance__(ref this.m_frmConfirm);
                }
            }
            
            public frmMain frmMain {
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    this.m_frmMain = Create__Instance__(this.m_frmMain);
                    return this.m_frmMain;
                }
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                set {
                    if ((value == this.m_frmMain)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new global::System.ArgumentException("Property can only be set to Nothing");
                    }
                    this.Dispose__Instance__(ref this.m_frmMain);
                }
            }
            
            public frmUpgrade frmUpgrade {
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                get {
                    this.m_frmUpgrade = Create__Instance__(this.m_frmUpgrade);
                    return this.m_frmUpgrade;
                }
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                set {
                    if ((value == this.m_frmUpgrade)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new global::System.ArgumentException("Property can only be set to Nothing");
                    }
                    this.Dispose__Instance__(ref this.m_frmUpgrade);
                }
            }
        }
    }
}
