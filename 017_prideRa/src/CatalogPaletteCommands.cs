using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;


[assembly: ExtensionApplication(typeof(prideRa.CatalogPaletteControl.CatalogPaletteCommands))]
[assembly: CommandClass(typeof(prideRa.CatalogPaletteControl.CatalogPaletteCommands))]

namespace prideRa
{
    public partial class CatalogPaletteControl : System.Windows.Forms.UserControl
    {
        public class CatalogPaletteCommands : IExtensionApplication
        {
            public void Initialize()
            {
            }

            public void Terminate()
            { }
        }
    }
}
