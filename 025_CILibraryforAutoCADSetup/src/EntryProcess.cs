using System.Collections.Generic;
using System.Reflection;
using Velopack.Locators;

namespace CILibraryforAutoCADSetup
{
    // Velopack's process access, with this program's own file as the current process path:
    // under Mono the process's main module is the runtime, not the program, so Velopack could not find the install.
    internal class EntryProcess : IProcessImpl
    {
        private readonly DefaultProcessImpl _process = new DefaultProcessImpl(new Module1.FileLogger());

        public string GetCurrentProcessPath() => Assembly.GetEntryAssembly().Location;

        public uint GetCurrentProcessId() => _process.GetCurrentProcessId();

        public void StartProcess(string exePath, IEnumerable<string> args, string workDir, bool showWindow) => _process.StartProcess(exePath, args, workDir, showWindow);

        public void Exit(int exitCode) => _process.Exit(exitCode);
    }
}
