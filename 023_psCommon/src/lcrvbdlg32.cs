/*
 * Declares seven classes that each import one native cross-reference lookup function through
 * P/Invoke, from CrossRefVB.dll or CrossRefVB64.dll. All imports share one twenty-argument
 * signature: ANSI string buffers for the support-files path, enterprise, part number, 2D and 3D
 * symbols, catalog code, options, text, QT, DH and connection fields, with one option-changed
 * flag. Three entry points are used: LookupCrossRefNoOptDlg, LookupCrossRefVB and
 * LookupCrossRefNoOptDlgVB. Six of the classes also cache a debug-messages flag read from the
 * registry when the class is first initialized.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace psCommon
{
	/// <summary>
	/// Only class importing the LookupCrossRefNoOptDlg entry point, and the only one without a
	/// cached debug flag.
	/// </summary>
	public class LookupCrossRefNoOptDlg32
	{
		/// <summary>
		/// Cdecl means the caller pops the arguments, so the convention must match the native
		/// export. ExactSpelling stops the runtime from also trying A or W suffixed names.
		/// SetLastError lets Marshal.GetLastWin32Error read the native error code after the call.
		/// Each StringBuilder is passed as an ANSI buffer the native side may write into, sized by
		/// the builder's Capacity. The bool is marshalled as a four-byte Win32 BOOL. Arguments are
		/// matched by position only, so their order here must stay identical to the native
		/// declaration.
		/// </summary>
		[DllImport("CrossRefVB.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "LookupCrossRefNoOptDlg")]
		private static extern int LookupCrossRefNoOptDlg32M(
			System.Text.StringBuilder pEnterpriseSupportFilesPath,
			System.Text.StringBuilder pEnterprise,
			System.Text.StringBuilder pPartNum,
			System.Text.StringBuilder pSymbol2D,
			System.Text.StringBuilder pSymbol3D,
			System.Text.StringBuilder pCatalogCode,
			System.Text.StringBuilder pOptions,
			System.Text.StringBuilder pIText,
			bool pOptionChanged,
			System.Text.StringBuilder pIText2,
			System.Text.StringBuilder pIText3,
			System.Text.StringBuilder pIText4,
			System.Text.StringBuilder pIText5,
			System.Text.StringBuilder pIText6,
			System.Text.StringBuilder pQT,
			System.Text.StringBuilder pDH,
			System.Text.StringBuilder pConn1,
			System.Text.StringBuilder pConn2,
			System.Text.StringBuilder pConn3,
			System.Text.StringBuilder pConn4
			);
	}

	/// <summary>
	/// Wraps LookupCrossRefVB from CrossRefVB.dll; its 64 counterpart below imports the same entry
	/// point name from CrossRefVB64.dll.
	/// </summary>
	public class LookupCrossRefVB32
	{
		/// <summary>
		/// The DLL is loaded lazily on the first call, through the normal DLL search path, not when
		/// the class loads.
		/// </summary>
		[DllImport("CrossRefVB.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "LookupCrossRefVB")]
		private static extern int LookupCrossRefVB32M(
			System.Text.StringBuilder pEnterpriseSupportFilesPath,
			System.Text.StringBuilder pEnterprise,
			System.Text.StringBuilder pPartNum,
			System.Text.StringBuilder pSymbol2D,
			System.Text.StringBuilder pSymbol3D,
			System.Text.StringBuilder pCatalogCode,
			System.Text.StringBuilder pOptions,
			System.Text.StringBuilder pIText,
			bool pOptionChanged,
			System.Text.StringBuilder pIText2,
			System.Text.StringBuilder pIText3,
			System.Text.StringBuilder pIText4,
			System.Text.StringBuilder pIText5,
			System.Text.StringBuilder pIText6,
			System.Text.StringBuilder pQT,
			System.Text.StringBuilder pDH,
			System.Text.StringBuilder pConn1,
			System.Text.StringBuilder pConn2,
			System.Text.StringBuilder pConn3,
			System.Text.StringBuilder pConn4
			);
		/// <summary>
		/// The static initializer runs once, when the class is first used. An exception thrown by
		/// the registry read surfaces as TypeInitializationException on that use.
		/// </summary>
		private static bool dev = registry.pmDebugMessagesValueGet();
	}

	/// <summary>
	/// A process can load only a DLL built for its own bitness, so the caller must pick the 32 or
	/// 64 class to match it.
	/// </summary>
	public class LookupCrossRefVB64
	{
		/// <summary>
		/// Same entry point name as the 32 class; only the DLL differs.
		/// </summary>
		[DllImport("CrossRefVB64.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "LookupCrossRefVB")]
		private static extern int LookupCrossRefVB64M(
			System.Text.StringBuilder pEnterpriseSupportFilesPath,
			System.Text.StringBuilder pEnterprise,
			System.Text.StringBuilder pPartNum,
			System.Text.StringBuilder pSymbol2D,
			System.Text.StringBuilder pSymbol3D,
			System.Text.StringBuilder pCatalogCode,
			System.Text.StringBuilder pOptions,
			System.Text.StringBuilder pIText,
			bool pOptionChanged,
			System.Text.StringBuilder pIText2,
			System.Text.StringBuilder pIText3,
			System.Text.StringBuilder pIText4,
			System.Text.StringBuilder pIText5,
			System.Text.StringBuilder pIText6,
			System.Text.StringBuilder pQT,
			System.Text.StringBuilder pDH,
			System.Text.StringBuilder pConn1,
			System.Text.StringBuilder pConn2,
			System.Text.StringBuilder pConn3,
			System.Text.StringBuilder pConn4
			);
		/// <summary>
		/// Read separately from the other classes' copies of the flag.
		/// </summary>
		private static bool dev = registry.pmDebugMessagesValueGet();
	}

	/// <summary>
	/// Imports LookupCrossRefNoOptDlgVB, the same native function as LookupCrossRefNoOptDlgVB32
	/// further down.
	/// </summary>
	public class LookupCrossRefVB32NoOptDlg
	{
		/// <summary>
		/// The managed method name is only a label; EntryPoint picks the exported function.
		/// </summary>
		[DllImport("CrossRefVB.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "LookupCrossRefNoOptDlgVB")]
		private static extern int LookupCrossRefVB32M(
			System.Text.StringBuilder pEnterpriseSupportFilesPath,
			System.Text.StringBuilder pEnterprise,
			System.Text.StringBuilder pPartNum,
			System.Text.StringBuilder pSymbol2D,
			System.Text.StringBuilder pSymbol3D,
			System.Text.StringBuilder pCatalogCode,
			System.Text.StringBuilder pOptions,
			System.Text.StringBuilder pIText,
			bool pOptionChanged,
			System.Text.StringBuilder pIText2,
			System.Text.StringBuilder pIText3,
			System.Text.StringBuilder pIText4,
			System.Text.StringBuilder pIText5,
			System.Text.StringBuilder pIText6,
			System.Text.StringBuilder pQT,
			System.Text.StringBuilder pDH,
			System.Text.StringBuilder pConn1,
			System.Text.StringBuilder pConn2,
			System.Text.StringBuilder pConn3,
			System.Text.StringBuilder pConn4
			);
		/// <summary>
		/// Set once per class initialization and not refreshed afterwards.
		/// </summary>
		private static bool dev = registry.pmDebugMessagesValueGet();
	}

	/// <summary>
	/// 64 pairing of the class above, using CrossRefVB64.dll.
	/// </summary>
	public class LookupCrossRefVB64NoOptDlg
	{
		/// <summary>
		/// Same signature and attribute settings as every other import here.
		/// </summary>
		[DllImport("CrossRefVB64.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "LookupCrossRefNoOptDlgVB")]
		private static extern int LookupCrossRefVB64M(
			System.Text.StringBuilder pEnterpriseSupportFilesPath,
			System.Text.StringBuilder pEnterprise,
			System.Text.StringBuilder pPartNum,
			System.Text.StringBuilder pSymbol2D,
			System.Text.StringBuilder pSymbol3D,
			System.Text.StringBuilder pCatalogCode,
			System.Text.StringBuilder pOptions,
			System.Text.StringBuilder pIText,
			bool pOptionChanged,
			System.Text.StringBuilder pIText2,
			System.Text.StringBuilder pIText3,
			System.Text.StringBuilder pIText4,
			System.Text.StringBuilder pIText5,
			System.Text.StringBuilder pIText6,
			System.Text.StringBuilder pQT,
			System.Text.StringBuilder pDH,
			System.Text.StringBuilder pConn1,
			System.Text.StringBuilder pConn2,
			System.Text.StringBuilder pConn3,
			System.Text.StringBuilder pConn4
			);
		/// <summary>
		/// Cached once, like the other classes' flags.
		/// </summary>
		private static bool dev = registry.pmDebugMessagesValueGet();
	}

	/// <summary>
	/// Imports the same export as LookupCrossRefVB32NoOptDlg, under a different class and method
	/// name.
	/// </summary>
	public class LookupCrossRefNoOptDlgVB32
	{
		/// <summary>
		/// CrossRefVB.dll, matching the other 32 classes.
		/// </summary>
		[DllImport("CrossRefVB.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "LookupCrossRefNoOptDlgVB")]
		private static extern int LookupCrossRefNoOptDlgVB32M(
			System.Text.StringBuilder pEnterpriseSupportFilesPath,
			System.Text.StringBuilder pEnterprise,
			System.Text.StringBuilder pPartNum,
			System.Text.StringBuilder pSymbol2D,
			System.Text.StringBuilder pSymbol3D,
			System.Text.StringBuilder pCatalogCode,
			System.Text.StringBuilder pOptions,
			System.Text.StringBuilder pIText,
			bool pOptionChanged,
			System.Text.StringBuilder pIText2,
			System.Text.StringBuilder pIText3,
			System.Text.StringBuilder pIText4,
			System.Text.StringBuilder pIText5,
			System.Text.StringBuilder pIText6,
			System.Text.StringBuilder pQT,
			System.Text.StringBuilder pDH,
			System.Text.StringBuilder pConn1,
			System.Text.StringBuilder pConn2,
			System.Text.StringBuilder pConn3,
			System.Text.StringBuilder pConn4
			);
		/// <summary>
		/// Starts as null; no code in this class assigns it.
		/// </summary>
		private static System.Windows.Forms.Form mainForm = null;
		/// <summary>
		/// Private, like the flags in the other classes.
		/// </summary>
		private static bool dev = registry.pmDebugMessagesValueGet();
	}

	/// <summary>
	/// 64 version of the class above.
	/// </summary>
	public class LookupCrossRefNoOptDlgVB64
	{
		/// <summary>
		/// Resolved from CrossRefVB64.dll on the first call.
		/// </summary>
		[DllImport("CrossRefVB64.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "LookupCrossRefNoOptDlgVB")]
		private static extern int LookupCrossRefNoOptDlg64M(
			System.Text.StringBuilder pEnterpriseSupportFilesPath,
			System.Text.StringBuilder pEnterprise,
			System.Text.StringBuilder pPartNum,
			System.Text.StringBuilder pSymbol2D,
			System.Text.StringBuilder pSymbol3D,
			System.Text.StringBuilder pCatalogCode,
			System.Text.StringBuilder pOptions,
			System.Text.StringBuilder pIText,
			bool pOptionChanged,
			System.Text.StringBuilder pIText2,
			System.Text.StringBuilder pIText3,
			System.Text.StringBuilder pIText4,
			System.Text.StringBuilder pIText5,
			System.Text.StringBuilder pIText6,
			System.Text.StringBuilder pQT,
			System.Text.StringBuilder pDH,
			System.Text.StringBuilder pConn1,
			System.Text.StringBuilder pConn2,
			System.Text.StringBuilder pConn3,
			System.Text.StringBuilder pConn4
			);
		/// <summary>
		/// The only public debug flag here, so other code can read it and also overwrite it after
		/// initialization.
		/// </summary>
		public static bool dev = registry.pmDebugMessagesValueGet();
	}
}
