/*
 * Static state shared by CatManager and the forms: a logger, the reused manager form, the current
 * library and status flags.
 */
using C1.Win.TrueDBGrid;
using Mitavan.Lib;
using LanleVel.CatalogManager.Models;
using System.Windows.Forms;

namespace LanleVel.CatalogManager
{
    public class Globals
    {
        public static Mitavan.Lib.Logger logger = new Logger("CatalogueManager", "https://SENTRY_KEY@sentry.example/0");

        public static frmCatalogManager frm;        // Form variable for the modal Interface
        /// <summary>
        /// Built by CatManager.CheckforUpdates and used by the activation form and by Open's silent
        /// write.
        /// </summary>
        public static Library Lib;                  // Library variable
        public static bool isLoaded = false;
        public static bool isModified = false;
        public static bool isCatalogsMissing = false;
    }
}
