/*
 * Holds mutable state in static fields that any code can read and overwrite: image paths and error
 * text, temp and application-data folders, a graphic layers table, and a read-done flag.
 */
using System.Data;
using Mitavan.Lib;
using static Mitavan.Lib.Logger;
using Environment = System.Environment;

namespace PartPreview;

public static class Globals {
    public static System.Drawing.Point mousepos;
    public static DataTable graphiclayers;
    
    public static string myimg = "";

    public static string imgerror = "";
    public static string mytemp = Path.GetTempPath();
    public static string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

    public static bool ACADReadDone = false;

    /// <summary>
    /// WriteErrorLog writes every logged message through this single logger.
    /// </summary>
    public static Logger logger = new Logger("PartPreview", "https://00000000000000000000000000000000@sentry.example/0", false);
}
