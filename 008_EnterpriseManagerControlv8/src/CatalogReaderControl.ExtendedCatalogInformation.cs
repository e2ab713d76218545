/*
 * Holds three per-catalog settings (a default zone, a count of valid zones and a current flag) as
 * plain read-write properties with fixed starting values.
 */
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
        #region Extended Catalog Information
        public class ExtendedCatalogInformation
        {
            /// <summary>
            /// New instances start with both zone values at 1 and are not marked current.
            /// </summary>
            public ExtendedCatalogInformation()
            {
                m_defaultZone = 1;
                m_validZones = 1;
                m_isCurrent = false;
            }
            /// <summary>
            /// The setter stores any int without checks, so nothing stops DefaultZone from
            /// exceeding ValidZones, or either value from being zero or negative.
            /// </summary>
            public int DefaultZone
            {
                get
                {
                    return m_defaultZone;
                }
                set
                {
                    m_defaultZone = value;
                }
            }

            /// <summary>
            /// Like DefaultZone, this accepts any value. No code here keeps the two zone values
            /// consistent with each other.
            /// </summary>
            public int ValidZones
            {
                get
                {
                    return m_validZones;
                }
                set
                {
                    m_validZones = value;
                }
            }

            public bool IsCurrent
            {
                get
                {
                    return m_isCurrent;
                }
                set
                {
                    m_isCurrent = value;
                }
            }
            private int m_defaultZone;
            private int m_validZones;
            private bool m_isCurrent;

        }
        #endregion
    }
}
