/*
 * Reads and writes add-in preferences as strings under the Software\<company> subkey through
 * Common.Methods.readLast and saveLast. Each setting has a getter that maps the stored text to a
 * typed or defaulted value, and a setter that accepts only certain strings. The placement mode is
 * limited to three codes, and the is... helpers test a given code or, when given none, the current
 * one.
 */
using System;
using nordeTix;
using Common;
using psCommon.Properties;

namespace psCommon
{
    public class registry
    {
        private const string regPmShwErrMsgs = "pmShowErrorMessages";
        private const string regPsPlcmntOpts = "psPlacementOptions";
        private const string regPsPlcmntLyrS = "psPlacementLayerState";

        private const string d2 = "2D";
        private const string d3 = "3D";
        private const string d2d3 = "2D3D";

        /// <summary>
        /// Only an exact "1" counts as on; a missing value or any other text means off.
        /// </summary>
        public static bool pmDebugMessagesValueGet()
        {
            string readVal = Common.Methods.readLast(string.Format(@"Software\{0}\", Methods.companyName), regPmShwErrMsgs);

            if (readVal != null && readVal == "1") return true; else return false;
        }

        public static string pmDebugMessagesValueGetOnOff()
        {
            if (pmDebugMessagesValueGet()) return "ON"; else return "OFF";
        }

        /// <summary>
        /// Stores "1" or "0", matching what the getter tests for.
        /// </summary>
        public static void pmDebugMessagesValueSet(bool value)
        {
            string SubKey = string.Format(@"Software\{0}\", Methods.companyName);

            if (value) Common.Methods.saveLast(SubKey, regPmShwErrMsgs, "1");
            else Common.Methods.saveLast(SubKey, regPmShwErrMsgs, "0");
        }
    
        public static void pmDebugMessagesValueSetOn()
        {
            pmDebugMessagesValueSet(true);
        }

        public static void pmDebugMessagesValueSetOff()
        {
            pmDebugMessagesValueSet(false);
        }

        /// <summary>
        /// A stored value is returned only if it matches a mode code exactly, case included.
        /// Otherwise the default is "2D3D" when nordeTix.Methods.isWorkSpace returns true and "2D"
        /// when it does not, and that default is not written back.
        /// </summary>
        public static string psPlacementOptionGet()
        {
            string readVal = Common.Methods.readLast(string.Format(@"Software\{0}\", Methods.companyName), regPsPlcmntOpts);


            if (readVal != null && Common.valid.str(readVal) && ((readVal == d2) || (readVal == d3) || (readVal== d2d3))) return readVal;

            else if (nordeTix.Methods.isWorkSpace()) return d2d3;
            else return d2;
        }

        public static string psDisplayOptionsFormGet()
        {
            string readVal = Common.Methods.readLast(string.Format(@"Software\{0}\", Methods.companyName), "DisplayOptionsForm");

            // Any non-null stored text passes this test and is returned unchanged; null comes back
            // only when nothing was read.
            if (readVal != null || readVal == "true" || readVal == "false")
            {
                return readVal;
            }
            return null;
        }

        /// <summary>
        /// Null means read the current setting; the match ignores case, so "2d" counts as 2D.
        /// </summary>
        public static bool isPsPlacementOption2D(string value= null)
        {
            if (value == null) value = psPlacementOptionGet();
            if (Common.valid.str(value) && string.Compare(value, d2, ignoreCase: true) == 0) return true; else return false;
        }

        public static bool isPsPlacementOption2D3D(string value = null)
        {
            if (value == null) value = psPlacementOptionGet();
            if (Common.valid.str(value) && string.Compare(value, d2d3, ignoreCase: true) == 0) return true; else return false;
        }

        public static bool isPsPlacementOption3D(string value = null)
        {
            if (value == null) value = psPlacementOptionGet();
            if (Common.valid.str(value) && string.Compare(value, d3, ignoreCase: true) == 0) return true; else return false;
        }

        /// <summary>
        /// Input is upper-cased before the check, so "2d3d" is saved as "2D3D". Null, text failing
        /// Common.valid.str or any other code raises an alert and saves nothing.
        /// </summary>
        public static void psPlacementOptionSet(string value)
        {
            if (value != null && Common.valid.str(value))
            {
                value = value.ToUpper();

                if (value == d2 || value == d3 || value == d2d3)
                {
                    Common.Methods.saveLast(string.Format(@"Software\{0}\", Methods.companyName), regPsPlcmntOpts, value);
                    return;
                }
            }
            errorMessages.pmAlert("The value sent to psCommon.registry.psPlacementOptionSet was invalid.");
        }

        public static void psDisplayOptionsForm(string value)
        {
            // writes to the psDisaplayOptions registry.

            if (value != null)
            {
                // Only lowercase "true" or "false" is saved; other text is dropped without an
                // alert.
                if (value == "true" || value == "false")
                {
                    Common.Methods.saveLast(string.Format(@"Software\{0}\", Methods.companyName), "DisplayOptionsForm", value);
                }
            }
        }
    }
}
