namespace Mitavan.Lib.Credentials.Legacy
{
    /// <summary>The user of the last legacy sign-in, as kept in the local settings.</summary>
    public class PMUser
    {
        public string Id = "";
        public string SS = "";
        public string DataSS = "";
        public string Username = "";
        public string FirstName = "";
        public string LastName = "";
        public int CompanyId;
        public string CompanyName = "";
        public string[] CatalogTesting;
    }

    /// <summary>A licensed program of the last legacy sign-in: its expiry and when to remind again.</summary>
    public class PMApp
    {
        public int Id;
        public string Name = "";
        public System.DateTime ExpireDate;
        public System.DateTime ExpireRemindMe;
    }
}
