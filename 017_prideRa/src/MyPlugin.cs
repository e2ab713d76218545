/*
 * Serves as the AutoCAD extension's entry point. On load it hooks global exception logging, then
 * either authorizes the session from a debug marker or starts an asynchronous login whose
 * completion event sets the shared authorization flags. It attaches a ViewChanged handler to every
 * document that is created, activated or made current, so view-cube actions rerun the layer
 * management routine. Terminate detaches the same handlers, clears the access flag and deletes
 * temporary block files.
 */
using System;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Common;
using Mitavan.Lib;
using Acad = Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Mitavan.Lib.Credentials;
using System.Windows.Forms;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Exception = System.Exception;
using blockTools;
using dictionaryTools;
using psCommon;
using System.Threading.Tasks;

namespace prideRa
{
    public class MyPlugin : IExtensionApplication
    {
        #region Fields
        /// <summary>
        /// Static, so the Login instance and its LoginCompleted subscription stay reachable after
        /// pmAccess_Login returns.
        /// </summary>
        public static Login login;
        bool viewChangeEventHandled = false;
        /// <summary>
        /// Kept in step with psCommon.Methods.isValidAccessCode; both are set together in
        /// Initialize, LoginCompleted and Terminate.
        /// </summary>
        public static bool isAuthorized = false;
        #endregion

        #region IExtensionApplication Members
        void IExtensionApplication.Initialize()
        {
            // Registered before login starts, so exceptions from later steps are routed to
            // LogException.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;

            // Check if Any marker file is there if yes no need of login
            if (Methods.IsDebugModeFromMarker())
            {
                psCommon.Methods.isValidAccessCode = true;
                isAuthorized = true;
            }
            else
            {
                // normal login mode
                pmAccess_Login();
            }

            // Load After Open Drawing AutoCAD application
            Acad.Application.DocumentManager.DocumentCreated += DocumentManager_DocumentActivated;

            // Load When Drawing get focus
            Acad.Application.DocumentManager.DocumentActivated += DocumentManager_DocumentActivated;

            // When Drawing Is Switched
            Acad.Application.DocumentManager.DocumentBecameCurrent += DocumentManager_DocumentActivated;
        }

        private void DocumentManager_DocumentActivated(object sender, Autodesk.AutoCAD.ApplicationServices.DocumentCollectionEventArgs e)
        {
            if (e.Document != null)
            {
                // handler assigning & removing
                e.Document.ViewChanged -= Document_ViewChanged;
                // Removing first keeps at most one subscription per document, since one document
                // can raise all three document events and would otherwise get the handler several
                // times.
                e.Document.ViewChanged += Document_ViewChanged;
            }
        }

        private void Document_ViewChanged(object sender, EventArgs e)
        {
            // if command in progress is VIEWCUBEACTION
            if (Acad.Application.DocumentManager.MdiActiveDocument != null)
            {
                // Only view changes made through the view cube refresh the layers; other view
                // changes are ignored.
                if (Acad.Application.DocumentManager.MdiActiveDocument.CommandInProgress == "VIEWCUBEACTION")
                    Methods.managePs2dPs3dLayers();
            }
        }

        /// <summary>
        /// Being async void, Initialize does not wait for it: isAuthorized stays false until
        /// LoginCompleted fires. Verification runs on a thread-pool thread, with 250 passed when
        /// the host program name equals "acad" ignoring case, otherwise 501.
        /// </summary>
        private async void pmAccess_Login()
        {
            bool isAllowed = false;
            login = new Login();
            login.LoginCompleted += LoginCompleted;
            // Reset to the default cursor in LoginCompleted.
            Cursor.Current = Cursors.WaitCursor;
            string appnName = nordeTix.SysVarsGet.getProgram();
            if (appnName.ToLower() == "acad")
                isAllowed = await Task.Run(() => login.VerifyUserNamePassword(250));
            else
                isAllowed = await Task.Run(() => login.VerifyUserNamePassword(501));
        }
        void LoginCompleted(object sender, LoginCompleteEventArgs e)
        {
            // Round-trips isAuth through its string form; "True" or "False" parse, while any other
            // text makes bool.Parse throw.
            isAuthorized = bool.Parse(e.isAuth.ToString());

            if (!isAuthorized)
            {
                psCommon.Methods.isValidAccessCode = false;

            }
            else
            {
                psCommon.Methods.isValidAccessCode = true;
            }

            Cursor.Current = Cursors.Default;
        }

        private void CatalogsActiveCompleted(object sender, EventArgs e)
        {

        }
        #endregion

        #region PlugIn Interface
        void IExtensionApplication.Terminate()
        {
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            Application.ThreadException -= Application_ThreadException;
            Acad.Application.DocumentManager.DocumentCreated -= DocumentManager_DocumentActivated;
            Acad.Application.DocumentManager.DocumentActivated -= DocumentManager_DocumentActivated;
            Acad.Application.DocumentManager.DocumentBecameCurrent -= DocumentManager_DocumentActivated;
            psCommon.Methods.isValidAccessCode = false;
            // Temporary files from block downloads are removed when the plugin unloads.
            BlockDownloader blockDownloader = new BlockDownloader();
            blockDownloader.DeleteTempFiles();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; the cast then yields null and LogException
            // returns without logging.
            Exception ex = e.ExceptionObject as Exception;
            LogException(ex, "Unhandled Exception");
        }

        private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            LogException(e.Exception, "Thread Exception");
        }

        private void LogException(Exception ex, string type)
        {
            if (ex == null) return;

            // Try to write to AutoCAD if available
            var doc = Acad.Application.DocumentManager.MdiActiveDocument;
            // Falls back to a message box when there is no active drawing or editor to write to.
            if (doc == null)
            {
                MessageBox.Show($"{type}: {ex.Message}\n{ex.StackTrace}");
                return;
            }

            var ed = doc.Editor;
            if (ed == null)
            {
                MessageBox.Show($"{type}: {ex.Message}\n{ex.StackTrace}");
                return;
            }

            ed.WriteMessage($"\n{type}: {ex.Message}\n{ex.StackTrace}\n");
        }
        #endregion
    }
}
