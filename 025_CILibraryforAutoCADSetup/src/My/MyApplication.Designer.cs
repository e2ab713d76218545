using System;
using System.Diagnostics;
using System.IO;

namespace CILibraryforAutoCADSetup.My {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyApplication : global::Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase {
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        [global::System.STAThreadAttribute()]
        [global::System.Diagnostics.DebuggerHiddenAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static void Main(string[] Args) {
            try {
                global::System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(global::Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase.UseCompatibleTextRendering);
            }
            finally {
            }
            global::CILibraryforAutoCADSetup.My.MyProject.Application.Run(Args);
        }

        private void MyApplication_Startup(object sender, global::Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e) {
            String[] arguments = global::System.Environment.GetCommandLineArgs();
            String outputFile = null;
            String variable = null;
            
            // The first argument is the path to the executable, start reading from index 1.
            int num = arguments.Length - 1;
            for (int i = 1; i <= num; i++) 
            {
                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(arguments[i].ToLower(), "/s", TextCompare: true) == 0)
                {
                    Module1.isSilent = true;
                }

                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(arguments[i].ToLower(), "/v", TextCompare: true) == 0)
                {
                    // Check if there's another argument after the "/v" flag (expected to be the DLL path)
                    if (i + 1 < arguments.Length)
                    {
                        outputFile = arguments[i + 1];
                        // Check if there's a second argument after the DLL path (expected to be the output file path)
                        if (i + 2 < arguments.Length)
                        {
                            variable = arguments[i + 2];
                        }
                    }
                    break;  // Exit loop once the '/v' flag and associated args are handled
                }
            }

            // Check if the DLL path argument was provided
            if (!string.IsNullOrEmpty(outputFile))
            {
                // Check if the provided DLL path exists
                if (System.IO.File.Exists(outputFile))
                {
                    // Retrieve the version of the DLL using the GetDllVersion function
                    string version = GetDllVersion(outputFile);
                    if (version != null)
                    {
                        Console.WriteLine($"The version of the DLL is: {version}");

                        // If the output file argument is provided, attempt to write the version to that file
                        if (!string.IsNullOrEmpty(variable))
                        {
                            try
                            {
                                File.WriteAllText(variable, version);
                                Console.WriteLine($"Version written to: {variable}");
                                
                                // Exit the Application
                                Environment.Exit(0);

                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"Failed to write to file: {ex.Message}");
                            }
                        }
                        else
                        {
                            Console.WriteLine("No output file specified. Skipping write operation.");
                        }
                    }
                    else
                    {
                        Console.WriteLine("Failed to retrieve the DLL version.");
                    }
                }
                else
                {
                    Console.WriteLine("The specified DLL path does not exist.");
                }
            }
            else
            {
                Console.WriteLine("Please provide the DLL path and output file path using the 'outputver' argument.");
                Console.WriteLine("Example: YourApplication.exe outputver C:\\Path\\To\\YourDll.dll C:\\Path\\To\\Output.txt");
            }

            if (!global::System.Diagnostics.Debugger.IsAttached) {
                Module1.UpdateApp();
            }
        }

        private void MyApplication_UnhandledException(object sender, global::Microsoft.VisualBasic.ApplicationServices.UnhandledExceptionEventArgs e) {
            global::Microsoft.VisualBasic.Interaction.MsgBox(e.Exception.ToString(), global::Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
        }

        private void MyApplication_Shutdown(object sender, global::System.EventArgs e) {
        }

        public string GetDllVersion(string dllPath)
        {
            try
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(dllPath);
                return versionInfo.FileVersion;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error retrieving version: {ex.Message}");
                return null;
            }
        }

        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public MyApplication() : base(global::Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows) {
            this.Startup += this.MyApplication_Startup;
            this.UnhandledException += this.MyApplication_UnhandledException;
            this.Shutdown += this.MyApplication_Shutdown;
            this.IsSingleInstance = true;
            this.EnableVisualStyles = true;
            this.SaveMySettingsOnExit = true;
            this.ShutdownStyle = global::Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }

        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        protected override void OnCreateMainForm() {
            this.MainForm = global::CILibraryforAutoCADSetup.My.MyProject.Forms.frmMain;
        }

        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        protected override bool OnInitialize(global::System.Collections.ObjectModel.ReadOnlyCollection<string> commandLineArgs) {
            this.MinimumSplashScreenDisplayTime = 0;
            return base.OnInitialize(commandLineArgs);
        }
    }
}
