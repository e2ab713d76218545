/*
 * Builds AutoCAD Color objects from stored strings or numbers and accepts ACI color numbers only in
 * the range 1-255 and RGB components in 0-255. The five-argument createColor uses the ACI index when the method string names
 * ByAci. Otherwise it tries the RGB strings, and as a last resort falls back to ACI 1. The
 * single-value overloads return null instead of falling back.
 */
using Autodesk.AutoCAD.Colors;

namespace nordeTix {
	public class Colors {
		public static Color createColor(string colorMethod, string colorIndex, string colorR, string colorG, string colorB) {
			Color newColor;
			// A null method or invalid parts both end in ACI 1, so this overload never returns
			// null. Example: "ByAci" with index "300" fails the index check and goes on to test
			// the RGB strings.
			if (colorMethod != null) {
				if (colorMethod == ColorMethod.ByAci.ToString() && isValidColorNumber(colorIndex))
					newColor = Color.FromColorIndex(ColorMethod.ByAci, System.Convert.ToInt16(colorIndex));
				else if (isValidRgbComponent(colorR) && isValidRgbComponent(colorG) && isValidRgbComponent(colorB))
					newColor = Color.FromRgb(System.Convert.ToByte(colorR), System.Convert.ToByte(colorG), System.Convert.ToByte(colorB));
				else
					newColor = Color.FromColorIndex(ColorMethod.ByAci, 1);
			} else
				newColor = Color.FromColorIndex(ColorMethod.ByAci, 1);
			return newColor;
		}
		public static Color createColor(string colorIndex) {
			Color newColor = null;
			if (isValidColorNumber(colorIndex))
				newColor = Color.FromColorIndex(ColorMethod.ByAci, System.Convert.ToInt16(colorIndex));
			return newColor;
		}
		public static Color createColor(short colorIndex) {
			Color newColor = null;
			if (isValidColorNumber(colorIndex))
				newColor = Color.FromColorIndex(ColorMethod.ByAci, System.Convert.ToInt16(colorIndex));
			return newColor;
		}
		public static bool isValidColorNumber(string colorNumber) {
			if (Common.valid.str(colorNumber)) {
				// Non-numeric text and numbers outside the short range return false.
				short parsed;
				if (!short.TryParse(colorNumber, out parsed))
					return false;
				int number = parsed;
				return isValidColorNumber(number);
			} else
				return false;
		}
		/// <summary>
		/// Accepts 1 through 255 inclusive; 0 and 256 both return false.
		/// </summary>
		public static bool isValidColorNumber(int colorNumber) {
			if (colorNumber > 0 && colorNumber < 256)
				return true;
			else
				return false;
		}
		public static bool isValidColorNumber(short colorNumber) {
			if (colorNumber > 0 && colorNumber < 256)
				return true;
			else
				return false;
		}
		private static bool isValidRgbComponent(string value) {
			byte component;
			return Common.valid.str(value) && byte.TryParse(value, out component);
		}
	}
}
