using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Mitavan.Lib.Credentials.Legacy
{
    /// <summary>
    /// The legacy sign-in's local settings: last run and last online check, the user of the last sign-in and the licensed
    /// programs with their expiry. Kept as XML (root "user") in %APPDATA%\LanleVel\License, protected for the current user
    /// (server and setup runs: %PROGRAMDATA%, for the machine) as MCSettings reads it when it takes over a legacy licence.
    /// </summary>
    public class clsSettings
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private readonly string path;
        private XDocument doc;
        private readonly DataProtectionScope scope;
        private static readonly byte[] legacy_entropy = Encoding.Unicode.GetBytes("LEGACY_ENTROPY_PLACEHOLDER");

        public clsSettings(bool useProgramData)
        {
            bool machine = useProgramData || Globals.isServer || Globals.isSetup;
            scope = machine ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
            var root = Environment.GetFolderPath(machine ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData);
            path = Path.Combine(root, "LanleVel", "License");
            try
            {
                doc = File.Exists(path)
                    ? XDocument.Parse(Encoding.Unicode.GetString(ProtectedData.Unprotect(Convert.FromBase64String(File.ReadAllText(path)), legacy_entropy, scope)))
                    : null;
            }
            catch (Exception)
            {
                doc = null;
            }
            if (doc?.Root == null) doc = new XDocument(new XElement("user"));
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
            var data = ProtectedData.Protect(Encoding.Unicode.GetBytes(doc.ToString()), legacy_entropy, scope);
            File.WriteAllText(path, Convert.ToBase64String(data));
        }

        public string GetLastRun() => Get("last_run", DateTime.MinValue.ToString(DateFormat, CultureInfo.InvariantCulture));
        public void SetLastRun() => Set("last_run", DateTime.UtcNow.ToString(DateFormat, CultureInfo.InvariantCulture));
        public string GetLastCheck() => Get("last_check", DateTime.MinValue.ToString());
        public void SetLastCheck(string value) => Set("last_check", value);

        public PMUser GetUser()
        {
            var u = doc.Root;
            return new PMUser
            {
                Id = (string)u.Element("id") ?? "",
                SS = (string)u.Element("ss") ?? "",
                DataSS = (string)u.Element("data_ss") ?? "",
                Username = (string)u.Element("user_name") ?? "",
                FirstName = (string)u.Element("first_name") ?? "",
                LastName = (string)u.Element("last_name") ?? "",
                CompanyId = (int?)u.Element("company_id") ?? 0,
                CompanyName = (string)u.Element("company_name") ?? "",
                CatalogTesting = u.Elements("catalog_testing").Select(e => e.Value).ToArray(),
            };
        }

        public void SetUser(PMUser user)
        {
            var u = doc.Root;
            u.SetElementValue("id", user.Id ?? "");
            u.SetElementValue("ss", user.SS ?? "");
            u.SetElementValue("data_ss", user.DataSS ?? "");
            u.SetElementValue("user_name", user.Username ?? "");
            u.SetElementValue("first_name", user.FirstName ?? "");
            u.SetElementValue("last_name", user.LastName ?? "");
            u.SetElementValue("company_id", user.CompanyId);
            u.SetElementValue("company_name", user.CompanyName ?? "");
            u.Elements("catalog_testing").Remove();
            foreach (var t in user.CatalogTesting ?? new string[0]) u.Add(new XElement("catalog_testing", t));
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
            doc = new XDocument(new XElement("user"));
        }
    }
}
