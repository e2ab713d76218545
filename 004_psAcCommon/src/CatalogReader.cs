/*
 * Looks up a part number through a native catalog DLL and turns its answer into plain strings.
 * CatReader picks the 32- or 64-bit wrapper by operating system and passes two fresh temp file
 * paths and two StringBuilders. If the DLL flags in a StringBuilder that an enterprise or a part
 * number still has to be chosen, it queues an AutoCAD command and returns null. Otherwise it reads
 * prefixed lines such as PN= and MC= back from the temp file. The read helpers all scan lines,
 * match a leading prefix and return the text after it, and the static tempFile keeps the last
 * input temp path for later reads.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;

using Common;

namespace psAcCommon
{
	public class CatalogReader
	{
		/// <summary>
		/// Evaluated once, when the class is first used, so a later registry change is only seen
		/// after the host process restarts.
		/// </summary>
		public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

		/// <summary>
		/// Starts as 1024 spaces, because the format pads an empty string to width 1024; every
		/// CatReader call overwrites it with the part number passed in.
		/// </summary>
		public static string partNum = string.Format("{0,1024}", "");
		/// <summary>
		/// Holds the tempFileInput path of the most recent CatReader call, so other code can read
		/// further keys from the same result file.
		/// </summary>
		public static string tempFile = "";

		/// <summary>
		/// Returns null when the DLL asks for a selection. Otherwise it returns four elements in
		/// the order description (PN=), manufacturer code (MC=), joined options (ON=) and
		/// enterprise code (EC=), and any element is null when its key is absent.
		/// </summary>
		public static string[] CatReader(string _partNum)
		{
			partNum = _partNum;

			StringBuilder callSelectEnterprise = new StringBuilder();
			StringBuilder callSelectPartNum    = new StringBuilder();

			// Two separate temp .txt paths: the first goes to the DLL as pX and the second as pY,
			// and results are read back only from the second.
			string tempFileOutput = Windows.GetTemporaryFile("txt");
			string tempFileInput  = Windows.GetTemporaryFile("txt");

			tempFile = tempFileInput;

			// CatalogReaderDll64.dll is used on a 64-bit OS and CatalogReaderDll.dll otherwise;
			// both fill the same StringBuilders and the same temp file.
			if (Windows.Is64BitOperatingSystem)
			{
				CatalogReader64.CatReader(partNum, tempFileOutput, tempFileInput, callSelectEnterprise, callSelectPartNum);
			} else {
				CatalogReader32.CatReader(partNum, tempFileOutput, tempFileInput, callSelectEnterprise, callSelectPartNum);
			}
			// A value of "1" in either StringBuilder is the only case that skips reading the temp
			// file.
			string csEnterprise =       callSelectEnterprise.ToString();
			string csPart       =       callSelectPartNum   .ToString();

			// The enterprise flag is checked before the part number flag. SendStringToExecute only
			// queues the mfg command to run after the current one, so the caller gets null now and
			// the selection happens afterwards.
			if (csEnterprise == "1")
			{
				Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("MFG");
				Application.DocumentManager.MdiActiveDocument.SendStringToExecute("mfg\n", true, false, false);

				return null;
			}
			if(csPart == "1")
			{
				Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("Pn");
				Application.DocumentManager.MdiActiveDocument.SendStringToExecute("pn\n", true, false, false);

				return null;
			}
			// Each helper reopens and rescans the file from the top, so the order of these four
			// reads does not matter.
			string catDesc    = readCatalogReaderTempFile(tempFileInput, "PN=");
			string mfgCode    = readCatalogReaderTempFile(tempFileInput, "MC=");
			string options    = readCatalogReaderTempFileForOptions(tempFileInput);
			string entCode    = readCatalogReaderTempFile(tempFileInput, "EC=");

			return new string [] { catDesc, mfgCode, options, entCode };
		}
		public static void setEnterprise()
		{
			Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("Enterprise Manager.");
			Application.DocumentManager.MdiActiveDocument.SendStringToExecute("mfg\n", true, false, false);
		}
		/// <summary>
		/// Returns the text after the prefix on the first matching line, so "MC=ABC" with "MC="
		/// gives "ABC". It returns null when the file is missing, when no line matches, or when
		/// reading throws, and in that last case the exception goes to PriceLine.msgBoxException
		/// first.
		/// </summary>
		public static string readCatalogReaderTempFile(string tempFileName, string lookForValue)
		{
			System.IO.FileInfo file = new System.IO.FileInfo(tempFileName);
			if (file.Exists) {
				try {
					// Create an instance of StreamReader to read from a file. The using statement also closes the StreamReader.
		            using (StreamReader sr = new StreamReader(file.FullName)) {
						// use while statement to read lines from the file until the end is reached
						string line;
						while ((line = sr.ReadLine()) != null) {
							if(line.Substring(0,lookForValue.Length) == lookForValue) {
								return line.Substring(lookForValue.Length);
							}
						}
					}
				} catch (Exception x) {
		    		PriceLine.msgBoxException(file, x);
				}
			}
			return null;
		}
		/// <summary>
		/// Same scan, but it skips one character past the prefix: with lookForValue "QC" the line
		/// "QC=12" yields "12".
		/// </summary>
		public static string readCatalogReaderTempFileForQC(string tempFileName, string lookForValue)
		{
			System.IO.FileInfo file = new System.IO.FileInfo(tempFileName);
			if (file.Exists) {
				try {
					// Create an instance of StreamReader to read from a file. The using statement also closes the StreamReader.
		            using (StreamReader sr = new StreamReader(file.FullName)) {
						// use while statement to read lines from the file until the end is reached
						string line;
						while ((line = sr.ReadLine()) != null) {
							if(line.Substring(0,lookForValue.Length) == lookForValue) {
								return line.Substring(lookForValue.Length + 1);
							}
						}
					}
				} catch (Exception x) {
		    		PriceLine.msgBoxException(file, x);
				}
			}
			return null;
		}
		/// <summary>
		/// Collects every matching line rather than the first. Each value after the prefix plus one
		/// character gets a trailing comma, so "OP=A" and "OP=B" with "OP" give "A,B,". No file or
		/// no match gives an empty string, not null.
		/// </summary>
		public static string readCatalogReaderTempFileForOptionsParts(string tempFileName, string lookForValue)
		{
			string[] returnValue = { };
			System.IO.FileInfo file = new System.IO.FileInfo(tempFileName);
			if (file.Exists) {
				try {
					// Create an instance of StreamReader to read from a file. The using statement also closes the StreamReader.
		            using (StreamReader sr = new StreamReader(file.FullName)) {
						// use while statement to read lines from the file until the end is reached
						string line;
						while ((line = sr.ReadLine()) != null) {
							if(line.Substring(0,lookForValue.Length) == lookForValue) {
								returnValue = Common.Methods.ResizeArray(returnValue, returnValue.Length + 1) as string[];
								returnValue[returnValue.Length - 1] = line.Substring(lookForValue.Length + 1) + ",";
							}
						}
					}
				} catch (Exception x) {
		    		PriceLine.msgBoxException(file, x);
				}
			}
			return string.Concat(returnValue);
		}
		/// <summary>
		/// Gathers the text after ON= from every matching line and wraps it in backslashes, so
		/// values A and B become \,\A\B\ with the leading \, always first. Returns null when no ON=
		/// line was found.
		/// </summary>
		public static string readCatalogReaderTempFileForOptions(string tempFileName)
		{
			string lookForValue = "ON=";
			string[] returnValue = { };
			System.IO.FileInfo file = new System.IO.FileInfo(tempFileName);
			if (file.Exists) {
				try {
					// Create an instance of StreamReader to read from a file. The using statement also closes the StreamReader.
		            using (StreamReader sr = new StreamReader(file.FullName)) {
						// use while statement to read lines from the file until the end is reached
						string line;
						while ((line = sr.ReadLine()) != null) {
							if(line.Substring(0, lookForValue.Length) == lookForValue) {
								returnValue = Common.Methods.ResizeArray(returnValue, returnValue.Length + 1) as string[];
								returnValue[returnValue.Length - 1] = line.Substring(lookForValue.Length);
							}
						}
					}
				} catch (Exception x) {
		    		PriceLine.msgBoxException(file, x);
				}
			}
			if (returnValue.Length != 0) {
				string outputValue = @"\,";
				foreach (string s in returnValue) {
					outputValue = string.Format(@"{0}\{1}", outputValue, s);
				}
				outputValue = string.Format(@"{0}\", outputValue);

				return outputValue;
			}
			return null;
		}
	}
	/// <summary>
	/// P/Invoke wrappers over CatalogReaderDll.dll; they fix most native arguments so callers pass
	/// only the values that vary.
	/// </summary>
	public class CatalogReader32
	{
		[DllImport("CatalogReaderDll.dll", EntryPoint = "CatalogReader", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr CatalogReader(string pM, string pP, string pT1, string pT2, string pT3, string pT4, string pT5, string pZ, string pX, string pY, bool bF, bool bS, string pI, short nPID, bool bPO, StringBuilder chCallSeelctMfg, StringBuilder chCallSelectPartNum);

		/// <summary>
		/// Form used by CatalogReader.CatReader: empty manufacturer and pT fields, both bool flags
		/// false, bPO true.
		/// </summary>
		public static IntPtr CatReader(string partNum, string tempFileOutput, string tempFileInput, StringBuilder callSelectEnterprise, StringBuilder callSelectPartNum)
		{
			return CatalogReader("", partNum, "", "", "", "", "", "", tempFileOutput, tempFileInput, false, false, "", 250, true, callSelectEnterprise, callSelectPartNum);
		}
		/// <summary>
		/// Lets the caller supply the manufacturer string and the process id; every other argument
		/// matches the first overload.
		/// </summary>
		public static IntPtr CatReader(string Pm, string pP, string pX, string pY, short pID, StringBuilder chCallSeelctMfg, StringBuilder chCallSelectPartNum)
		{
			return CatalogReader(Pm, pP, "", "", "", "", "", "", pX, pY, false, false, "", pID, true, chCallSeelctMfg, chCallSelectPartNum);
		}

		[DllImport("CatalogReaderDll.dll", EntryPoint = "PriceLine2", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int PriceLine2(string sPN, string sMFC, string sPZ, string sON, string sOD, string sPL, string sPD, string fTemp, bool bUpdatePD);

		/// <summary>
		/// Passes "1" as sPZ, empty strings for sOD, sPL and sPD, and bUpdatePD true, and returns
		/// the DLL's int unchanged.
		/// </summary>
		public static int PriceLine(string pN, string catalogCode, string optionsPassed, string tempFileName)
		{
			return PriceLine2(pN, catalogCode, "1", optionsPassed, "", "", "", tempFileName, true);
		}

		[DllImport("CatalogReaderDll.dll", EntryPoint = "ChangeActiveMfg", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool ChangeActiveMfg(int iINDX);

		/// <summary>
		/// Forwards the index to ChangeActiveMfg and returns its bool as is.
		/// </summary>
		public static bool SetActiveEnterprise(int enterpriseIndex)
		{
			return ChangeActiveMfg(enterpriseIndex);
		}
	}
	/// <summary>
	/// Same three entry points as CatalogReader32, bound to CatalogReaderDll64.dll, with the
	/// process id declared as long instead of short.
	/// </summary>
	public class CatalogReader64
	{
		[DllImport("CatalogReaderDll64.dll", EntryPoint = "CatalogReader", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern  IntPtr CatalogReader(string pM, string pP, string pT1, string pT2, string pT3, string pT4, string pT5, string pZ, string pX, string pY, bool bF, bool bS, string pI, long nPID, bool bPO, StringBuilder chCallSeelctMfg, StringBuilder chCallSelectPartNum);

		public static IntPtr CatReader(string partNum, string tempFileOutput, string tempFileInput, StringBuilder callSelectEnterprise, StringBuilder callSelectPartNum)
		{
			return CatalogReader("", partNum, "", "", "", "", "", "", tempFileOutput, tempFileInput, false, false, "", 250, true, callSelectEnterprise, callSelectPartNum);
		}
		public static IntPtr CatReader(string Pm, string pP, string pX, string pY, long pID, StringBuilder chCallSeelctMfg, StringBuilder chCallSelectPartNum)
		{
			return CatalogReader(Pm, pP, "", "", "", "", "", "", pX, pY, false, false, "", pID, true, chCallSeelctMfg, chCallSelectPartNum);
		}

		[DllImport("CatalogReaderDll64.dll", EntryPoint = "PriceLine2", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int PriceLine2(string sPN, string sMFC, string sPZ, string sON, string sOD, string sPL, string sPD, string fTemp, bool bUpdatePD);

		public static int PriceLine(string pN, string catalogCode, string optionsPassed, string tempFileName)
		{
			return PriceLine2(pN, catalogCode, "1", optionsPassed, "", "", "", tempFileName, true);
		}

		[DllImport("CatalogReaderDll64.dll", EntryPoint = "ChangeActiveMfg", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool ChangeActiveMfg(int iINDX);

		public static bool SetActiveEnterprise(int enterpriseIndex)
		{
			return ChangeActiveMfg(enterpriseIndex);
		}
	}
}
