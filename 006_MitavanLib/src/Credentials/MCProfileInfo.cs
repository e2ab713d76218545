/*
 * Keeps one user's profile in memory. Update takes a flat key/value map and sends it three ways:
 * known keys go into fields, keys containing "custom.clp.testcat." go into the TestEnterprises id
 * list, and keys containing "app.clp." go into profileData, grouped by package. An "app.clp." key
 * also adds a dtUserSoftware row when MCSettings.PackageToSoftware knows the package. SaveInfo
 * copies a subset into MCSettings properties, and LoadInfo reads the same subset back; profileData
 * and TestEnterprises are stored as JSON text. initials, companyId, the DataTables and the bool
 * flags are neither saved nor loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;



namespace Mitavan.Lib.Credentials
{
    public class MCProfileInfo
    {
        public string firstName;
        public string lastName;
        public string initials;
        /// <summary>
        /// -1 marks a value that is unset or could not be parsed; LoadInfo can instead give 0, the
        /// default that MCSettings.CreateXML writes.
        /// </summary>
        public int lastChanged;
        public Uri userImagePath;
        public string uid;
        public string country;
        public string company;
        public int companyId;
        public List<int> TestEnterprises;

        /// <summary>
        /// Only Update adds rows, one per recognised "app.clp." package; dtCompanySoftware,
        /// dtSoftwareFiles and dtCompanySettings are never created in this class and stay null.
        /// </summary>
        public DataTable dtUserSoftware;
        public DataTable dtCompanySoftware;
        public DataTable dtSoftwareFiles;
        public DataTable dtCompanySettings;

        public bool isPMAdmin;
        public bool isCompanyAdmin;
        public bool isProjectSpecLicensed;
        public bool isSupport;

        /// <summary>
        /// The outer key is the package, the text before the first ':'. The inner key is the full
        /// original key, so "app.clp.spec:x" is stored at ["app.clp.spec"]["app.clp.spec:x"].
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> profileData;

        /// <summary>
        /// Init runs before dtUserSoftware exists, so its Rows.Clear is skipped. The table gets Id,
        /// Name and SoftwareId as string columns and Expiration as DateTime. profileData is created
        /// after Init because Init sets it to null.
        /// </summary>
        public MCProfileInfo()
        {
            Init();
            dtUserSoftware = new DataTable();
            dtUserSoftware.Columns.Add("Id");
            dtUserSoftware.Columns.Add("Name");
            dtUserSoftware.Columns.Add("Expiration", typeof(DateTime));
            dtUserSoftware.Columns.Add("SoftwareId");

            profileData = new Dictionary<string, Dictionary<string, string>>();
        }

        /// <summary>
        /// Resets the identity fields and empties TestEnterprises and the software rows. It leaves
        /// profileData null, so after Clear it stays null until Update, UpdateProfileData or
        /// LoadInfo recreates it; companyId and the flags are not touched.
        /// </summary>
        private void Init()
        {
            firstName = null;
            lastName = null;
            initials = null;
            lastChanged = -1;
            userImagePath = null;
            profileData = null;
            uid = null;
            country = null;
            company = null;
            TestEnterprises = new List<int>();
            dtUserSoftware?.Rows.Clear();
        }

        public void Clear()
        {
            Init();
        }

        /// <summary>
        /// The named fields match only on the exact key and are overwritten. Software rows build up
        /// across calls because dtUserSoftware is not cleared here, so passing the same map twice
        /// adds its rows twice.
        /// </summary>
        public void Update(Dictionary<string, string> profileMap)
        {
            if (profileData == null)
                profileData = new Dictionary<string, Dictionary<string, string>>();

            // Numbering restarts at 1 on each call and advances for every "app.clp." key, even one
            // whose package is not found. Ids can therefore skip: an unknown first package
            // followed by a known second one gives that row Id 2.
            int intId = 1;

            foreach (KeyValuePair<string, string> cur in profileMap)
            {
                switch (cur.Key)
                {
                    case "firstname":
                        firstName = cur.Value;
                        break;
                    case "lastname":
                        lastName = cur.Value;
                        break;
                    case "lastChanged":
                        int tempLastModified;
                        // A non-numeric value such as "abc" yields -1.
                        lastChanged = int.TryParse(cur.Value, out tempLastModified) ? tempLastModified : -1;
                        break;
                    case "userimagePath":
                        Uri tempImagePath;
                        // Only absolute URIs are kept; a relative path like "img/a.png" becomes
                        // null.
                        userImagePath = Uri.TryCreate(cur.Value, UriKind.Absolute, out tempImagePath) ? tempImagePath : null;
                        break;
                    case "initials":
                        initials = cur.Value;
                        break;
                    case "uid":
                        uid = cur.Value;
                        break;
                    case "country":
                        country = cur.Value;
                        break;
                    case "company":
                        company = cur.Value;
                        break;
                    default:
                        // it's a profileData key
                        if (cur.Key.Contains("custom.clp.testcat."))
                        {
                            // Contains matches anywhere in the key, and this test comes first, so
                            // a key holding both substrings is treated as a test entry.
                            UpdateTestEnterprises(cur.Value);
                        }
                        else if (cur.Key.Contains("app.clp."))
                        {
                            UpdateProfileData(cur.Key, cur.Value);
                            // A key without ':' is used whole as the package name.
                            string pkg = cur.Key.Split(':')[0];
                           
                            DataRow dr = dtUserSoftware.NewRow();
                            dr["Id"] = intId++;
                            dr["Name"] = pkg;
                            dr["Expiration"] = DateTime.MinValue;
                            // Single quotes are doubled so the name stays one DataTable.Select
                            // string literal. The match is exact: "app.clp.spec" finds id 301,
                            // while "app.clp.spec.x" finds nothing and no row is added.
                            DataRow[] foundRow = MCSettings.PackageToSoftware().Select("pkg='" + pkg.Replace("'", "''") + "'");
                            if (foundRow.Length != 0)
                            {
                                dr["SoftwareId"] = foundRow[0]["id"];
                                dtUserSoftware.Rows.Add(dr);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the package's inner dictionary on first use, then sets the value under the full
        /// key, replacing any earlier value for that key; returns the package name.
        /// </summary>
        public string UpdateProfileData(string key, string value)
        {
            string[] keyParts = key.Split(':');
            string pkg = keyParts[0];
            string subkey = keyParts.Length > 1 ? keyParts[1] : ""; 


            if (profileData == null)
                profileData = new Dictionary<string, Dictionary<string, string>>();

            Dictionary<string, string> subDict;

            if (!profileData.TryGetValue(pkg, out subDict))
            {
                subDict = new Dictionary<string, string>();
                profileData[pkg] = subDict;
            }
            
            subDict[key] = value;


            return pkg;
        }
        
       

        /// <summary>
        /// Int32.Parse throws FormatException or OverflowException on a value that is not a 32-bit
        /// integer, and that exception leaves Update. An id already in the list is not added twice.
        /// </summary>
        private void UpdateTestEnterprises(string value)
        {
            if (TestEnterprises == null)
                TestEnterprises = new List<int>();

            if (!TestEnterprises.Contains(Int32.Parse(value)))
            {
                TestEnterprises.Add(Int32.Parse(value));
            }
        }

        #region SAVE ======================================================================================================

        /// <summary>
        /// Only MCSettings' in-memory document changes; the license file is rewritten once
        /// MCSettings.SaveXML runs. A null string field ends up as empty text, because SetValue
        /// stores null as "", so it reads back as "" rather than null.
        /// </summary>
        public void SaveInfo(string mcId)
        {
            SaveUserId();
            SaveFirstName();
            SaveLastName();
            SaveLastChanged();
            SaveUserImagePath();
            SaveProfileData();
            SaveCountry();
            SaveCompany();
            SaveTestEnterprises();
        }

        private void SaveUserId()
        {
            MCSettings.mcUserId = uid;
        }

        private void SaveFirstName()
        {
            MCSettings.mcFirstName = firstName;
        }

        private void SaveLastName()
        {
            MCSettings.mcLastName = lastName;
        }

        private void SaveLastChanged()
        {
            MCSettings.mcLastChanged = lastChanged;
        }

        private void SaveUserImagePath()
        {
            // A null Uri is saved as empty text, which LoadUserImagePath turns back into null.
            MCSettings.mcUserImagePath = userImagePath?.ToString();
        }

        private void SaveProfileData() {
            // A null profileData is serialized as the JSON literal null, and LoadProfileData then
            // returns null rather than an empty dictionary.
            string json = JsonConvert.SerializeObject(profileData);
            MCSettings.mcProfileData = json;
        }

        private void SaveCountry()
        {
            MCSettings.mcCountry = country;
        }

        private void SaveCompany()
        {
            MCSettings.mcCompany = company;
        }

        private void SaveTestEnterprises()
        {
            string json = JsonConvert.SerializeObject(TestEnterprises);
            MCSettings.TestEnterprises = json;
        }
        #endregion


        #region LOAD ======================================================================================================

        /// <summary>
        /// Before MCSettings.Initialize the getters find no document and return empty defaults.
        /// dtUserSoftware is not rebuilt, because software rows are not persisted.
        /// </summary>
        public void LoadInfo()
        {
            uid = LoadUserId();
            firstName = LoadFirstName();
            lastName = LoadLastName();
            lastChanged = LoadLastChanged();
            userImagePath = LoadUserImagePath();
            profileData = LoadProfileData();
            country = LoadCountry();
            company = LoadCompany();
            TestEnterprises = LoadTestEnterprises();
        }

        private string LoadUserId()
        {
            return MCSettings.mcUserId;
        }

        private string LoadFirstName()
        {
            return MCSettings.mcFirstName;
        }

        private string LoadLastName()
        {
            return MCSettings.mcLastName;
        }

        private int LoadLastChanged()
        {
            return MCSettings.mcLastChanged;
        }

        private Uri LoadUserImagePath()
        {
            string path = MCSettings.mcUserImagePath;
            // Empty text means no image; any other text goes to the Uri constructor, which throws
            // UriFormatException if it cannot parse it.
            return !string.IsNullOrEmpty(path) ? new Uri(path) : null;
        }
        private string LoadCountry()
        {
            return MCSettings.mcCountry;
        }
        private string LoadCompany()
        {
            return MCSettings.mcCompany;
        }
        private Dictionary<string, Dictionary<string, string>> LoadProfileData()
        {
            string json = MCSettings.mcProfileData;
            // Empty text, the CreateXML default, gives an empty dictionary instead of null.
            if (string.IsNullOrEmpty(json))
            {
                return new Dictionary<string, Dictionary<string, string>>();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(json);
        }
        
        private List<int> LoadTestEnterprises()
        {
            string json = MCSettings.TestEnterprises;
            // Empty text gives an empty list; otherwise the JSON array written by
            // SaveTestEnterprises, such as "[12,40]", is parsed.
            if (string.IsNullOrEmpty(json))
            {
                return new List<int>();
            }
            return JsonConvert.DeserializeObject<List<int>>(json);
        }

        #endregion
    }
}
