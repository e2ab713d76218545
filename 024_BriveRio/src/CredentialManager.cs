using System;

namespace BriveRio
{
    /// <summary>
    /// Generic credential wrapper with support for prefix=svc/acct
    /// </summary>
    public static class CredentialManager
    {
        private static readonly CredentialStore _impl = new CredentialStore();

        // simple overload (delegates to store, machine-wide)
        public static void Save(string svc, string acct, string usr, string pwd)
        {
            try
            {
                _impl.Save(svc, acct, usr, pwd);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        public static (string username, string password)? Load(string svc, string acct)
        {
            try
            {
                return _impl.Load(svc, acct);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return null;
        }

        public static bool Delete(string svc, string acct)
        {
            try
            {
                return _impl.Delete(svc, acct);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return false;
        }
    }

}
