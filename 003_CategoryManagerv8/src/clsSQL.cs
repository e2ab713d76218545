using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;

namespace CategoryManager.v8
{
    // SQLite access of the Category Manager: one connection on a database, with a second one
    // attached as "sdb" (the user's layers and views beside the master ones).
    public class clsSQL
    {
        private SQLiteConnection cn;

        // The user database as first made, kept to restore a user file that is missing.
        public static string Default_File = Path.Combine(modVars.Data_Folder, "UserLayers.default.db");

        public bool SQLOpen(string master, string user)
        {
            try
            {
                SQLClose();
                cn = new SQLiteConnection("Data Source=" + master + ";Version=3;");
                cn.Open();
                if (!string.IsNullOrEmpty(user))
                {
                    using (var cmd = new SQLiteCommand("ATTACH DATABASE @file AS sdb;", cn))
                    {
                        cmd.Parameters.AddWithValue("@file", user);
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
        }

        public void SQLClose()
        {
            if (cn != null)
            {
                cn.Close();
                cn.Dispose();
                cn = null;
            }
        }

        public DataTable SQLQueryDT(string sql)
        {
            var dt = new DataTable();
            using (var da = new SQLiteDataAdapter(sql, cn))
            {
                da.Fill(dt);
            }
            return dt;
        }

        // Values, where given, are bound to @p0, @p1, ...
        public bool SQLExecute(string sql, params object[] values)
        {
            if (string.IsNullOrEmpty(sql))
                return true;
            try
            {
                using (var cmd = new SQLiteCommand(sql, cn))
                {
                    for (var i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
        }

        public object SQLExecuteScalar(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, cn))
            {
                return cmd.ExecuteScalar();
            }
        }

        public bool CreateMasterFile()
        {
            return CreateFile(modVars.Master_File);
        }

        public bool CreateUserFile()
        {
            return CreateFile(modVars.User_File);
        }

        public bool CopyDefaultFileToUserFile()
        {
            return CopyFile(Default_File, modVars.User_File);
        }

        public bool CopyUserFileToDefaultFile()
        {
            return CopyFile(modVars.User_File, Default_File);
        }

        public void CreateMasterTables()
        {
            SQLExecute(LayerTables(""));
        }

        public void CreateUserTables()
        {
            SQLExecute(LayerTables("sdb.") +
                "CREATE TABLE IF NOT EXISTS sdb.MasterLayers_States (state_id INTEGER PRIMARY KEY AUTOINCREMENT, state_name TEXT);" +
                "CREATE TABLE IF NOT EXISTS sdb.MasterLayers_States_Categories (state_id INTEGER, cat_id INTEGER, tbl_id INTEGER, leaf INTEGER);");
        }

        private static string LayerTables(string schema)
        {
            return "CREATE TABLE IF NOT EXISTS " + schema + "MasterLayers_Parent (id INTEGER PRIMARY KEY AUTOINCREMENT, Parent_Name TEXT);" +
                "CREATE TABLE IF NOT EXISTS " + schema + "MasterLayers_Categories (Cat_id INTEGER PRIMARY KEY AUTOINCREMENT, Parent_id INTEGER, Cat_Name TEXT);" +
                "CREATE TABLE IF NOT EXISTS " + schema + "MasterLayers_Layers (Lyr_id INTEGER PRIMARY KEY AUTOINCREMENT, Lyr_Name TEXT, Lyr_Type INTEGER);" +
                "CREATE TABLE IF NOT EXISTS " + schema + "MasterLayers_Assigned (Cat_id INTEGER, Lyr_id INTEGER);";
        }

        // Creates the file where it is absent; true when it was created.
        private static bool CreateFile(string file)
        {
            if (File.Exists(file))
                return false;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            SQLiteConnection.CreateFile(file);
            return true;
        }

        // Copies the file where the target is absent; true when it was copied.
        private static bool CopyFile(string source, string target)
        {
            if (!File.Exists(source) || File.Exists(target))
                return false;
            File.Copy(source, target);
            return true;
        }
    }
}
