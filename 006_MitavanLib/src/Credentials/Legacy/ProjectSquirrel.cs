/*
 * Gates product maintenance behind the password given to the constructor. Once it matches,
 * GetSoftware copies every software row from the cloud database into a DataTable, and
 * UpdateSoftware creates or updates a product's app file record from a local file's size plus the
 * given version, remote path and changelog. Each call opens and disposes its own
 * ProjectCloudContext. While unauthenticated, they return an empty table or false.
 */
using Mitavan.Lib.Credentials.Legacy.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials.Legacy;

public class ProjectSquirrel
{
    /// <summary>
    /// Static, so one successful construction unlocks every instance for the rest of the process,
    /// and a later wrong password does not reset it.
    /// </summary>
    private static bool isAuth;

    public ProjectSquirrel(string password)
    {
        if (password == "PASSWORD_PLACEHOLDER")
        {
            isAuth = true;
        }
    }

    public DataTable GetSoftware()
    {
        DataTable credentials = new DataTable();
        credentials.Columns.Add("Id");
        credentials.Columns.Add("Name");
        credentials.Columns.Add("Photo", typeof(byte[]));
        credentials.Columns.Add("DisplayName");

        // The columns are added before this check, so callers always get the same schema, with no
        // rows when unauthenticated.
        if (!isAuth) return credentials;

        List<AspNetSoftware> sw = new List<AspNetSoftware>();
        using (var db = new ProjectCloudContext(907, "", ""))
        {
            sw = db.AspNetSoftwares.ToList();
        }

        foreach (AspNetSoftware s in sw)
        {
            credentials.Rows.Add(new object[] { s.Id, s.Name, s.Photo, s.Alias });
        }

        return credentials;
    }

    public bool UpdateSoftware(int Id, string Version, string LocalFilePath, string RemoteFilePath, string Changelog)
    {
        if (!isAuth) return false;
        try
        {
            // Get Filesize
            long size = 0;

            // A missing local file returns false before the database is opened.
            if (File.Exists(LocalFilePath))
            {
                FileInfo fi = new FileInfo(LocalFilePath);
                size = fi.Length;
            }
            else
            {
                return false;
            }
            using (var db = new ProjectCloudContext(907, "", ""))
            {
                AspNetSoftware sw = db.AspNetSoftwares.Find(Id);

                // Find App
                AspNetSoftwaresFile file = sw.AspNetSoftwaresFiles.Where(s => s.IsApp == true).FirstOrDefault();
                // With no app file yet, a new active record is built from the product's name and
                // Id. Otherwise only size, version, date, path and notes are overwritten, and its
                // flags and name stay as they were.
                if (file == null)
                {
                    file = new AspNetSoftwaresFile();
                    file.FileSize = size;
                    file.Version = Version;
                    file.Date = DateTime.UtcNow;
                    file.FilePath = RemoteFilePath;
                    file.Notes = Changelog;
                    file.IsActive = true;
                    file.IsApp = true;
                    file.IsFile = true;
                    file.Name = sw.Name;
                    file.SoftwareId = sw.Id;
                    file.IsDataRelated = false;
                    db.AspNetSoftwaresFiles.Add(file);

                }
                else
                {
                    file.FileSize = size;
                    file.Version = Version;
                    file.Date = DateTime.UtcNow;
                    file.FilePath = RemoteFilePath;
                    file.Notes = Changelog;
                }


                // Saves the insert or the update in one call. Any exception from the lookup
                // through the save is shown in a message box and returned as false.
                db.SaveChanges();
            }

            return true;

        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
            return false;
        }
    }
}
