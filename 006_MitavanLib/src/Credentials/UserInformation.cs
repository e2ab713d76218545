namespace Mitavan.Lib.Credentials
{
    /// <summary>The user named in the licence file.</summary>
    public class UserInformation
    {
        public string Id;
        public string Username;
        public string FirstName;
        public string LastName;
    }
}
