/*
 * Opens the distance-entry dialog, seeded with earlier entries. It reads the saved distance and
 * angle strings from the registry folder and splits each on ';'. Both lists go to
 * distanceInputForm when bDistanceInputForm is true; otherwise inputForm gets only the distances.
 * The dialog's passBackString is returned on OK and null on any other result, and clearRegistry
 * deletes both saved values.
 */
using nordeTix.Properties;
using Common;

namespace nordeTix {
	public class DistanceInput {
		/// <summary>
		/// Spaces are removed from the configured name, so "Distance Input" would give the key
		/// Software\nordeTix\DistanceInput.
		/// </summary>
		public static string softwareName = Settings.Default.sDistanceInputName.Replace(" ", "");
		public static string regFolder = "Software\\nordeTix\\" + softwareName;
		public static string distanceRegistryName = "savedDistanceValues";
		public static string angleRegistryName = "savedAngleValues";
		/// <summary>
		/// Stays false unless set elsewhere, so by default the distance-only inputForm is shown.
		/// </summary>
		public static bool bDistanceInputForm = false;
		public static string distanceInputMethod() {
			string _registryValue;
			string[] _registryValues = new string[]{ };
			_registryValue = Common.Methods.readLast(DistanceInput.regFolder, DistanceInput.distanceRegistryName);
			// A null read leaves the empty array, so the form opens with no history.
			if (_registryValue != null)
				_registryValues = _registryValue.Split(';');

			string[] _registryAngles = new string[]{ };
			_registryValue = Common.Methods.readLast(DistanceInput.regFolder, DistanceInput.angleRegistryName);
			if (_registryValue != null)
				_registryAngles = _registryValue.Split(';');

			if (bDistanceInputForm == true) {
				// ***************ENABLE THIS ONLY IF PROMPTING ANGLE****************
				using (distanceInputForm m_inputForm = new distanceInputForm(_registryValues, _registryAngles)) {
					Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(m_inputForm);
					if (m_inputForm.DialogResult == System.Windows.Forms.DialogResult.OK)
						return m_inputForm.passBackString;
					else
						return null;
				}
				// ***************ENABLE THIS ONLY IF PROMPTING ANGLE****************
			} else {
				using (inputForm m_inputForm = new inputForm(_registryValues)) {
					Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(m_inputForm);
					if (m_inputForm.DialogResult == System.Windows.Forms.DialogResult.OK)
						return m_inputForm.passBackString;
					else
						return null;
				}
			}
		}
		public static void clearRegistry() {
			Common.Methods.deleteRegistryKey(DistanceInput.regFolder, DistanceInput.distanceRegistryName);
			Common.Methods.deleteRegistryKey(DistanceInput.regFolder, DistanceInput.angleRegistryName);
		}
	}
}
