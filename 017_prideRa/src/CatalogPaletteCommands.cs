/*
 * Registers the nested CatalogPaletteCommands as AutoCAD's extension application and lists the
 * command classes. Loading and unloading are forwarded to a fixed array of two parts.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;


[assembly: ExtensionApplication(typeof(prideRa.CatalogPaletteControl.CatalogPaletteCommands))]
[assembly: CommandClass(typeof(prideRa.CatalogPaletteControl.CatalogPaletteCommands))]
[assembly: CommandClass(typeof(prideRa.Commands))]
[assembly: CommandClass(typeof(prideRa.ThruViewSettings))]

namespace prideRa
{
    public partial class CatalogPaletteControl : System.Windows.Forms.UserControl
    {
        public class CatalogPaletteCommands : IExtensionApplication
        {
            // The plug-in's start: the login and document events, then the command list and the system-variable hook.
            static readonly IExtensionApplication[] parts = { new MyPlugin(), new Commands.prideRaPrintCommands() };

            public void Initialize()
            {
                // Parts start in array order; if one throws, the foreach stops and the parts after
                // it are not started.
                foreach (IExtensionApplication part in parts) part.Initialize();
            }

            public void Terminate()
            {
                // Shutdown walks the same order as start-up, not the reverse.
                foreach (IExtensionApplication part in parts) part.Terminate();
            }
        }
    }
}
