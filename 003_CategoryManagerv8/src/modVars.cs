using System;
using System.IO;

namespace CategoryManager.v8
{
    // The files the Category Manager works on: the master and user layer databases, and the two
    // layer lists ("|"-separated) that frmMain writes for the AutoCAD command on Load View.
    public static class modVars
    {
        public static string Data_Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleVel", "CategoryManager");
        public static string Master_File = Path.Combine(Data_Folder, "MasterLayers.db");
        public static string User_File = Path.Combine(Data_Folder, "UserLayers.db");
        public static string Temp_File_Thawed = "";
        public static string Temp_File_Frozen = "";
    }
}
