// Handle master properties

using System;
using System.Windows.Forms;
using System.IO.Pipes;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.Windows;
using System.Net.Http;

using C1.Win.SuperTooltip;
using C1.Win.FlexGrid;

using Mitavan.Lib;
using Mitavan.Lib.UI;

using Microsoft.Win32;


using System.Security.Cryptography;
using System.IO.Compression;

namespace EnterpriseManagerControl.v8
{
    public partial class CatalogReaderControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Catalog name held as one static string shared by every instance of the control.
        /// </summary>
        private static string m_Fenvalor = "Fenvalor Catalog";

        /// <summary>
        /// Shared instance that ConnectionManager.LookupCatalogConnection(string) calls to turn a
        /// catalog code into an ID. Until it is assigned, that lookup throws inside its try block,
        /// logs the error and returns null.
        /// </summary>
        public static CatalogReaderControl theMainControl = null;
        #region EventClasses

        // Event trigged when processing Next and Previous
        public class MfcInformationDataChangedEventArgs : EventArgs
        {
            public int Count { get; set; }
            public ManufactureInformation mfgInformation { get; set; }
            public int Record { get; set; }
        }

        // Event for handling increment to process bar.
        // Centralized to so sub controls work independent.
        public class RecordProcessArgs : EventArgs
        {
            /// <summary>
            /// Public field rather than a property; it stays 0 when the raiser does not set it.
            /// </summary>
            public int record = 0;
        }
        
        // Event for notifying external subscribers that a XmlToAutocad record is generated.
        // Externals: Parameters in context, SpecificationAddIn
        public class XmlGeneratedEventArgs : EventArgs
        {
            public bool Generated { get; set; }
        }

        // Event for notifying external subscribers that AutoOption is defined.
        // Externals: Specification AddIn
        public class AutoOptionEventArgs : EventArgs
        {
            public bool AutoOptionValue { get; set; }
        }

        // Event for notifying external subscribers that StandardOption switch changed.
        // Externals: Specification AddIn
        public class StandardOptioningEventArgs : EventArgs
        {
            public bool StandardOptionValue { get; set; }
        }

        // Event for notifying external subscribers that Server information Sharing  changed.
        // Externals: Specification AddIn
        public class ServerInformationChangedEventArgs : EventArgs
        {
            public string ServerConnectionInformation { get; set; }
        }

        #endregion
        #region Private API for Connection manager
        /// <summary>
        /// Nested and private, so only this control's own code can create or read these state and
        /// change flags.
        /// </summary>
        private class Cm2HostEvent
        {
            public string State { get; set; }
            public bool ChangesMade { get; set; }
        }
        #endregion

        // Settings for Tag Dialog
        // Control 2D Display
        public enum CallingApplicationEnum
        {
            /// <summary>
            /// Underlying values run from 0 to 8 in declaration order, so reordering the members
            /// changes any integer value that is stored or compared.
            /// </summary>
            AutoCAD,
            Configura,
            Application1,
            Application2,
            ProjectSpec,
            PanelBuilders,
            PDS,
            none,
            Configura2002,
        }

        /// <summary>
        /// Members are listed from the root down (TopofTree 0, Enterprise 1, Catalog 2), so a
        /// numeric comparison follows tree depth only while this order is kept.
        /// </summary>
        public enum NodeLevel
        {
            TopofTree,
            Enterprise,
            Catalog,
        }
    }
}
