/*
 * Keeps read-only SQLite connections: one to the master database, whose path comes from
 * PMPointer.GetMasterDBPath, and one per catalog, opened lazily. Catalogs are first registered
 * with AddCatalog, which records an ID-to-file-path map. LookupCatalogConnection then returns a
 * cached open connection, or, when the cached one is no longer open, closes it and opens a fresh
 * one from that map. CloseConnections closes catalog connections but keeps their entries, so a
 * later lookup sees them closed and reopens them. RemoveCatalog drops both the connection and the
 * registration. Failures are logged through Global.logger and reach callers as null rather than as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO.Pipes;
using System.Net.NetworkInformation;
using System.Xml.Linq;
using System.Net.Sockets;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using System.Net.Http;

using C1.Win.SuperTooltip;
using C1.Win.FlexGrid;

using Mitavan.Lib;
using Mitavan.Lib.UI;

using Microsoft.Win32;


using System.Security.Cryptography;
using System.IO.Compression;
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace EnterpriseManagerControl.v8
{
    public partial class CatalogReaderControl : System.Windows.Forms.UserControl
    {
        public class ConnectionManager
        {
            public ConnectionManager()
            {
                m_catalogUrls = new Dictionary<UInt64, string>();
                m_catalogListing = new Dictionary<UInt64, KeyValuePair<SQLiteConnection, string>>();
            }

            /// <summary>
            /// Runs the same close steps as Dispose when the object is collected, which covers
            /// callers that never dispose it.
            /// </summary>
            ~ConnectionManager()
            {
                CloseMasterConnection();
                CloseConnections();
            }

            public void Dispose()
            {
                CloseMasterConnection();
                CloseConnections();
            }

            /// <summary>
            /// Exposes the live dictionary, not a copy, so callers that add or remove entries here
            /// bypass the close-before-remove handling in RemoveConnection and RemoveCatalog.
            /// </summary>
            public Dictionary<UInt64, KeyValuePair<SQLiteConnection, string>> CatalogListing
            {
                get { return m_catalogListing; }
                set { m_catalogListing = value; }
            }

            /// <summary>
            /// The setter replaces the whole ID-to-path map; connections that are already open stay
            /// in CatalogListing until they are looked up or removed.
            /// </summary>
            public Dictionary<UInt64, string> CatalogUrlsListing
            {
                get { return m_catalogUrls; }
                set { m_catalogUrls = value; }
            }

            /// <summary>
            /// Opens the master connection on first use, or after it has left the Open state. With
            /// reconnect set to true, the connection is discarded and reopened even right after a
            /// fresh open. The result can be null because OpenMasterConnection returns null on
            /// failure, so callers must check it.
            /// </summary>
            public SQLiteConnection MasterConnection(bool reconnect = false)
            {
                // Test First pass and if connection has been lost
                if (m_masterConnection == null || m_masterConnection.State != System.Data.ConnectionState.Open)
                {
                    if (m_masterConnection != null)
                    {
                        m_masterConnection.Dispose();
                    }
                    m_masterConnection = OpenMasterConnection();
                }

                // NOTE: We are creating a strict connection so no one can create new catalogs or updated them
                // between us the main file and def file
                if (reconnect)
                {
                    if (m_masterConnection != null)
                    {
                        m_masterConnection.Dispose();
                    }

                    m_masterConnection = OpenMasterConnection();
                }
                return m_masterConnection;
            }

            /// <summary>
            /// Read Only=True opens the file without write access. Any exception while building or
            /// opening the connection is logged as a warning, and null is returned instead of being
            /// thrown.
            /// </summary>
            private SQLiteConnection OpenMasterConnection()
            {
                try
                {
                    string dbPath = PMPointer.GetMasterDBPath();
                    string connectionStr = "URI=file:" + dbPath + ";Version=3;New=False;Compress=True; Read Only=True; ";
                    SQLiteConnection theConnection = new SQLiteConnection(connectionStr);
                    theConnection.ParseViaFramework = true;
                    theConnection.Open();
                    return theConnection;
                }
                catch (Exception ex)
                {
                    Global.logger.Warn("Problems opening master database connection " + ex.ToString(), false, "Warning");
                    return null;
                }
            }

            public void CloseMasterConnection()
            {
                if (m_masterConnection != null)
                {
                    if (m_masterConnection.State == ConnectionState.Open)
                        m_masterConnection.Close();
                    m_masterConnection = null;
                }
            }

            /// <summary>
            /// An entry whose connection is still Open is reused. A stale entry is closed and
            /// removed before AddConnection runs; this order matters because AddConnection's
            /// Dictionary.Add would throw on an existing key. Returns null for unregistered IDs or
            /// when opening fails.
            /// </summary>
            public SQLiteConnection LookupCatalogConnection(UInt64 catalogID)
            {
                try
                {
                    if (m_catalogListing.ContainsKey(catalogID))
                    {
                        KeyValuePair<SQLiteConnection, string> info = m_catalogListing[catalogID];
                        if (info.Key.State == System.Data.ConnectionState.Open)
                            return info.Key;
                        RemoveConnection(catalogID);
                    }
                    return AddConnection(catalogID);
                }
                catch (Exception ex)
                {
                    Global.logger.Error("Problems with lookup on catalog connection " + ex.ToString());
                    return null;
                }
            }
            /// <summary>
            /// Depends on the static theMainControl to map the code to an ID. Any exception there,
            /// including an unassigned control, is logged and turned into null.
            /// </summary>
            public SQLiteConnection LookupCatalogConnection(string catalogCode)
            {
                try
                {
                    ulong catalogID = theMainControl.GetCatalogID(catalogCode);
                    return LookupCatalogConnection(catalogID);
                }
                catch (Exception ex)
                {
                    Global.logger.Error("Problems with lookup on catalog connection with catalogCode" + ex.ToString());
                    return null;
                }
            }

            /// <summary>
            /// Walks the registered paths rather than the open connections, so every registered
            /// catalog is opened on demand. Example: with registered IDs 1, 2 and 3 and idFilter
            /// [2, 5], only 2 is tried, because 5 was never registered. Catalogs that fail to open
            /// are left out, so the list can be shorter than the filter.
            /// </summary>
            public List<SQLiteConnection> LookupCatalogConnections(List<UInt64> idFilter = null)
            {
                List<SQLiteConnection> ret = new List<SQLiteConnection>();
                foreach (var cM in m_catalogUrls)
                {
                    SQLiteConnection conn;
                    if (idFilter != null && idFilter.Contains(cM.Key) == false) continue;

                    if ((conn = LookupCatalogConnection(cM.Key)) != null) ret.Add(conn);
                }
                return ret;
            }

            /// <summary>
            /// Opens a catalog only if AddCatalog registered it with a non-null path, then caches
            /// the connection together with the path it came from. A null path or any failure while
            /// opening yields null.
            /// </summary>
            private System.Data.SQLite.SQLiteConnection AddConnection(UInt64 catalogID)
            {
                try
                {
                    if (!m_catalogUrls.ContainsKey(catalogID))
                        return null;

                    string path = m_catalogUrls[catalogID];
                    // Create Connection
                    if (path != null)
                    {
                        string connectionStr = "URI=file:" + path + ";Version=3;New=False;Compress=True; Read Only=True; Password=CATALOG_DB_PASSWORD; ";
                        SQLiteConnection theConnection = new SQLiteConnection(connectionStr);
                        theConnection.ParseViaFramework = true;
                        theConnection.Open();

                        KeyValuePair<SQLiteConnection, string> newConnection = new KeyValuePair<SQLiteConnection, string>(theConnection, path);
                        m_catalogListing.Add(catalogID, newConnection);
                        return theConnection;
                    }
                    else
                        return null;
                }
                catch (Exception ex)
                {
                    Global.logger.Error("Problems with adding connection." + ex.ToString());
                    return null;
                }
            }

            /// <summary>
            /// Closes the connection before removing it, so a dropped connection does not stay open
            /// with no cache entry pointing to it.
            /// </summary>
            void RemoveConnection(UInt64 catalogID)
            {
                if (m_catalogListing.ContainsKey(catalogID))
                {
                    m_catalogListing[catalogID].Key.Close();
                    m_catalogListing.Remove(catalogID);
                }
            }

            /// <summary>
            /// The index loop over ElementAt closes each cached connection but leaves the entries
            /// in place. A connection that is already disposed is skipped quietly, so the remaining
            /// ones still close.
            /// </summary>
            public void CloseConnections()
            {
                try
                {
                    int count = 0;
                    while (count < m_catalogListing.Count)
                    {
                        // Handle Object Disposed Error gracefully
                        try { m_catalogListing.ElementAt(count).Value.Key.Close(); }
                        catch (ObjectDisposedException) { }
                        ++count;
                    }
                }
                catch (Exception error)
                {
                    Global.logger.Error("Problems closing connections. " + error.ToString());
                }
            }

            /// <summary>
            /// Registers a path for an ID. A duplicate ID throws ArgumentException, which is
            /// swallowed, so the first path wins: AddCatalog(7, "a.db") followed by AddCatalog(7,
            /// "b.db") keeps "a.db".
            /// </summary>
            public void AddCatalog(UInt64 catalogId, string urlFile)
            {
                try
                {
                    m_catalogUrls.Add(catalogId, urlFile);
                }
                catch (System.ArgumentException)
                {
                }
                catch (Exception ex)
                {
                    Global.logger.Error("Problems with adding catalog. " + ex.ToString());
                }
            }

            /// <summary>
            /// Closes and drops any cached connection, then removes the registration, so later
            /// lookups for this ID return null until AddCatalog is called again.
            /// </summary>
            public void RemoveCatalog(UInt64 catalogId)
            {
                try
                {
                    KeyValuePair<SQLiteConnection, string> listing;
                    if (m_catalogListing.TryGetValue(catalogId, out listing) && listing.Value != null)
                    {
                        listing.Key.Close();
                        m_catalogListing.Remove(catalogId);
                    }
                    // Remove url path as well
                    if (m_catalogUrls.ContainsKey(catalogId))
                        m_catalogUrls.Remove(catalogId);
                }
                catch (Exception ex)
                {
                    Global.logger.Error("Problems with removing catalog. " + ex.ToString());
                }
            }


            // Master Information
            private Dictionary<UInt64, string> m_catalogUrls;
            /// <summary>
            /// Maps a catalog ID to its open connection and the file path it was opened from.
            /// </summary>
            private Dictionary<UInt64, KeyValuePair<SQLiteConnection, string>> m_catalogListing;
            private SQLiteConnection m_masterConnection;

        }
    }
}
