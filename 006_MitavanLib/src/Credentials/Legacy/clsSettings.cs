using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Mitavan.Lib.Credentials.Legacy
{
    /// <summary>
    /// The legacy sign-in's local settings: last run and last online check, the user of the last sign-in and the licensed
    /// programs with their expiry. Kept as XML in %APPDATA%\LanleVel\License (server and setup runs: %PROGRAMDATA%).
    /// </summary>
    public class clsSettings
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly string path;
        private XDocument doc;

        public clsSettings(bool useProgramData)
        {
            var root = Environment.GetFolderPath(useProgramData || Globals.isServer || Globals.isSetup
                ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData);
            path = Path.Combine(root, "LanleVel", "License");
            try
            {
                doc = File.Exists(path) ? XDocument.Load(path) : null;
            }
            catch (Exception)
            {
                doc = null;
            }
            if (doc?.Root == null) doc = new XDocument(new XElement("settings"));
        }

        private string Get(string name, string fallback) => doc.Root.Element(name)?.Value ?? fallback;

        private void Set(string name, string value)
        {
            doc.Root.SetElementValue(name, value);
            Save();
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            doc.Save(path);
        }

        public string GetLastRun() => Get("lastRun", DateTime.MinValue.ToString(DateFormat, CultureInfo.InvariantCulture));
        public void SetLastRun() => Set("lastRun", DateTime.UtcNow.ToString(DateFormat, CultureInfo.InvariantCulture));
        public string GetLastCheck() => Get("lastCheck", DateTime.MinValue.ToString());
        public void SetLastCheck(string value) => Set("lastCheck", value);

        public PMUser GetUser()
        {
            var u = doc.Root.Element("user");
            var user = new PMUser();
            if (u == null) return user;
            user.Id = (string)u.Element("id") ?? "";
            user.SS = (string)u.Element("ss") ?? "";
            user.DataSS = (string)u.Element("datass") ?? "";
            user.Username = (string)u.Element("username") ?? "";
            user.FirstName = (string)u.Element("firstname") ?? "";
            user.LastName = (string)u.Element("lastname") ?? "";
            user.CompanyId = (int?)u.Element("companyid") ?? 0;
            user.CompanyName = (string)u.Element("companyname") ?? "";
            user.CatalogTesting = u.Elements("catalogtesting").Select(e => e.Value).ToArray();
            return user;
        }

        public void SetUser(PMUser user)
        {
            var u = new XElement("user",
                new XElement("id", user.Id ?? ""), new XElement("ss", user.SS ?? ""), new XElement("datass", user.DataSS ?? ""),
                new XElement("username", user.Username ?? ""), new XElement("firstname", user.FirstName ?? ""),
                new XElement("lastname", user.LastName ?? ""), new XElement("companyid", user.CompanyId),
                new XElement("companyname", user.CompanyName ?? ""));
            foreach (var t in user.CatalogTesting ?? new string[0]) u.Add(new XElement("catalogtesting", t));
            doc.Root.Element("user")?.Remove();
            doc.Root.Add(u);
            Save();
        }

        public PMApp GetApp(int softwareId)
        {
            var a = doc.Root.Elements("app").FirstOrDefault(e => (int?)e.Attribute("id") == softwareId);
            if (a == null) return null;
            return new PMApp
            {
                Id = softwareId,
                Name = (string)a.Attribute("name") ?? "",
                ExpireDate = DateTime.Parse((string)a.Attribute("expire"), CultureInfo.InvariantCulture),
                ExpireRemindMe = DateTime.Parse((string)a.Attribute("remind") ?? DateTime.MinValue.ToString(DateFormat, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
            };
        }

        /// <summary>Stores a licensed program; the reminder date is kept unless updateReminder is set.</summary>
        public void AddApp(PMApp app, bool updateReminder)
        {
            var old = GetApp(app.Id);
            var remind = updateReminder || old == null ? app.ExpireRemindMe : old.ExpireRemindMe;
            doc.Root.Elements("app").Where(e => (int?)e.Attribute("id") == app.Id).Remove();
            doc.Root.Add(new XElement("app", new XAttribute("id", app.Id), new XAttribute("name", app.Name ?? ""),
                new XAttribute("expire", app.ExpireDate.ToString(DateFormat, CultureInfo.InvariantCulture)),
                new XAttribute("remind", remind.ToString(DateFormat, CultureInfo.InvariantCulture))));
            Save();
        }

        public void DeleteLicenseFile()
        {
            if (File.Exists(path)) File.Delete(path);
            doc = new XDocument(new XElement("settings"));
        }
    }
}
