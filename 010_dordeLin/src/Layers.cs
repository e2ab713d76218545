/*
 * Builds AutoCAD layers for wall, door and window parts from choices saved in the registry. Each
 * public accessor passes a key prefix and a description to one shared builder. The builder reads
 * the saved layer name, color method, color values and linetype name, then creates the layer or
 * returns an existing one with that name.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Internal;
using Microsoft.Win32;

using Common;
using psCommon;


namespace dordeLin
{
	public class layers
	{
		/// <summary>
		/// Registry folder named from the company and layer-setup program names; every value the
		/// builder reads lives under it.
		/// </summary>
		private static string regFolder = string.Format(@"Software\{0}\{1}\", psCommon.Methods.companyName, Commands.psSetLayersSoftwareName);
		/// <summary>
		/// Prefixes come from application settings and are read once, when the class is first used,
		/// so later changes to the settings are not picked up by these fields.
		/// </summary>
		private static string sWall = Properties.Settings.Default.sWall;
		private static string sDoor = Properties.Settings.Default.sDoor;
		private static string sJambs = Properties.Settings.Default.sJambs;
		private static string sWindow = Properties.Settings.Default.sWindow;
		private static string sGlass = Properties.Settings.Default.sGlass;
		private static string sSill = Properties.Settings.Default.sSill;
		/// <summary>
		/// Compound prefixes are plain concatenations: settings of A and B give AB, so the builder
		/// then looks for ABLinesLayerName and the other AB keys.
		/// </summary>
		private static string doorJambs = $"{sDoor}{sJambs}";
		private static string windowJambs = $"{sWindow}{sJambs}";
		private static string windowGlass = $"{sWindow}{sGlass}";
		private static string windowSill = $"{sWindow}{sSill}";
		public static LayerTableRecord wallLayer() => makeArchitecturalLayer(sWall, "Wall lines");
		public static LayerTableRecord doorLayer() => makeArchitecturalLayer(sDoor, "Door lines");
		public static LayerTableRecord doorJambsLayer() => makeArchitecturalLayer(doorJambs, "Door jambs");
		public static LayerTableRecord windowJambsLayer() => makeArchitecturalLayer(windowJambs, "Window jambs");
		public static LayerTableRecord windowLayer() => makeArchitecturalLayer(sWindow, "Window lines");
		public static LayerTableRecord windowGlassLayer() => makeArchitecturalLayer(windowGlass, "Window glass");
		public static LayerTableRecord windowSillLayer() => makeArchitecturalLayer(windowSill, "Window sills");
		/// <summary>
		/// Returns null when the saved name or any color value is missing, so callers must handle a
		/// null layer for a prefix whose settings were never saved.
		/// </summary>
		private static LayerTableRecord makeArchitecturalLayer(string subKey, string layerDescription)
		{
			LayerTableRecord retVal = null;
			// Color and linetpye based off settings saved after running the Set Layers dialog
			string name = Common.Methods.readLast(regFolder, $"{subKey}LinesLayerName");
			string method = Common.Methods.readLast(regFolder, $"{subKey}LinesColorMethod");
			string value = Common.Methods.readLast(regFolder, $"{subKey}LinesColorIndex");
			string r = Common.Methods.readLast(regFolder, $"{subKey}LinesLayerColorR");
			string g = Common.Methods.readLast(regFolder, $"{subKey}LinesLayerColorG");
			string b = Common.Methods.readLast(regFolder, $"{subKey}LinesLayerColorB");
			string lt = Common.Methods.readLast(regFolder, $"{subKey}LinesLinetypeName");
			// The linetype name is not part of this check, so a missing lt still reaches
			// createLinetype.
			if (name is null || method is null || value is null || r is null || g is null || b is null) return null;
			Color color = nordeTix.Colors.createColor(method, value, r, g, b);
			LinetypeTableRecord linetype = nordeTix.Linetypes.createLinetype(lt);
			// If createLayer yields null, the layer is looked up by name instead, so an existing
			// layer with that name is returned.
			retVal = layerTools.Methods.createLayer(name, color, linetype, layerDescription) ?? layerTools.Methods.getLayer(name);
			return retVal;
		}
	}
}
