/*
 * Declares the status and path enums used by the native license client, the P/Invoke entry points
 * into MitavanLicenseClient.dll, and two helpers that turn numeric status codes into display text.
 * Callers pass plain ints to the native functions and get ints back, so the enums are cast to and
 * from int at each call site. The native side fills caller-supplied StringBuilder buffers and out
 * parameters. GetServiceStatus and GetSessionStatus compare an int against the enum values one by
 * one and return a fixed English label.
 */
using System.Runtime.InteropServices;
using System.Text;
using Mitavan.Lib.Credentials.UI;
using C1.Win.Ribbon;
using static Mitavan.Lib.Credentials.LicenseService;
using System.Xml.Serialization;

namespace Mitavan.Lib.Credentials
{
    public static class LicenseService
    {
        #region Enums

        /// <summary>
        /// Values passed as the int type argument of LSCGetServicePath to choose which folder path
        /// the native side writes into the buffer.
        /// </summary>
        public enum ServicePathType : int
        {
            cServicePathSettings = 0,
            cServicePathLogs = 1,
            cServicePathCerts = 2,
            cServicePathProfiles = 3,
            cServicePathHWID = 4
        }

        /// <summary>
        /// Negative members are error codes, 0 is plain failure and 1 is success; -4 has no member,
        /// so GetServiceStatus reports it as "Unknown".
        /// </summary>
        public enum ServiceStatus : int
        {
            cErrServiceNotInitialized = -5,
            cErrServiceInvalidParameter = -3,
            cErrServiceServerConnect = -2,
            cErrServiceInternal = -1,
            cErrServiceFail = 0,
            cErrServiceOk = 1,
        }

        /// <summary>
        /// Value 4 has no member; GetSessionStatus returns "Unknown" for it, the same text it
        /// returns for cSessionStatusUnknown (0).
        /// </summary>
        public enum SessionStatus : int
        {
            cSessionStatusUnknown = 0,
            cSessionStatusLoggedin = 1,
            cSessionStatusEmailNotRegistred = 2,
            cSessionStatusWrongPassword = 3,
            cSessionStatusWrongId = 5,
            cSessionStatusHijacked = 6,
            cSessionStatusLoginFailTimout = 7,
            cProfileIncomplete = 8,
            cIdpEnabledNoPassword = 9,
            cIdpLoginRequired = 10,
            cUnknownLoginError = 11,
            cInvalidAccessToken = 12,
            cInvalidUser = 13
        }

        /// <summary>
        /// Fail is 0, so a default-initialized value of this type reads as cGetAllStatus_Fail,
        /// while Busy is the only negative value.
        /// </summary>
        public enum GetAllStatus : int
        {
            cGetAllStatus_Busy = -1,
            cGetAllStatus_Fail = 0,
            cGetAllStatus_Ok = 1
        }

        /// <summary>
        /// Missing is 0, so a default-initialized field of this type reads as cCertificateMissing.
        /// </summary>
        public enum CertificateStatus : int
        {
            cCertificateMissing = 0,
            cCertificateOk = 1,
            cCertificateExpired = 2,
            cCertificateInvalid = 3,
            cCertificateUnknown = 4,
        }

        /// <summary>
        /// As with GetAllStatus, the default value 0 is Fail and only Busy is negative.
        /// </summary>
        public enum MachineStatus : int
        {
            cLSCMachineStatusBusy = -1,
            cLSCMachineStatusFail = 0,
            cLSCMachineStatusOk = 1
        }

        #endregion

        #region DLLImport
        /// <summary>
        /// Each extern binds by name to the native DLL on its first call, so a missing DLL or entry
        /// point surfaces as an exception at that call. CharSet.Unicode sends the string arguments
        /// as UTF-16.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern void LSCInitialize(string workDir);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern void LSCInitializeRoaming(string workDir);

        /// <summary>
        /// The native side writes into the StringBuilder arguments, so each one needs a capacity at
        /// least as large as the size argument passed after it.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern void LSCGetMachineInfo([MarshalAs(UnmanagedType.LPWStr)] StringBuilder id, int idSz, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder name, int nameSz);

        /// <summary>
        /// Takes only integer out parameters, so no CharSet is declared.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll")]
        public static extern void LSCGetVersion(out int major, out int minor, out int revision);

        /// <summary>
        /// type is the int value of a ServicePathType member; path receives the folder and size
        /// bounds what may be written.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCGetServicePath(int type, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder path, int size);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCSetSetting(string key, string value);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCGetSetting(string key, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder value, int size);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCLogin(string login, string passwd);

        [DllImport("MitavanLicenseClient.dll")]
        public static extern int LSCAddSessionPid(int pid);

        [DllImport("MitavanLicenseClient.dll")]
        public static extern int LSCLogout();

        /// <summary>
        /// This import has no CharSet, but both buffers carry an explicit LPWStr attribute, so they
        /// are still marshalled as UTF-16.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll")]
        public static extern int LSCValidateSession(out int status, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sessionIdBuf, int sessionIdBufSize, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder infoBuf, int infoBufSize);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCValidateExtension(string pkg, out int status, out int secsUntilCertificateExpire, out int secsUntilLicenseExpire);

        [DllImport("MitavanLicenseClient.dll")]
        public static extern int LSCGetAllUserCertificates(int checkOnly, out int status);

        /// <summary>
        /// All packages are passed in one pkgs string, with count giving how many it holds; the
        /// certificate status, both expiry times in seconds and the overall status come back as out
        /// parameters.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCValidateMultipleExtensions(string pkgs, short count, out int certStatus, out int secsUntilCertificateExpire, out int secsUntilLicenseExpire, out int status);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCGetProfileData(string pkgs, string agent, out int size, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder strings, int timestamp);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCSetCETMachineStatus(string packages, string statusEntries, out int status);

        /// <summary>
        /// xml is passed as a raw byte array, so the caller decides how the text is encoded before
        /// the call.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCCallMyCXml(string id, byte[] xml);

        /// <summary>
        /// Unlike the other buffers, xmlResponse is marshalled as LPStr (single-byte characters),
        /// while id is forced to UTF-16.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCGetMyCXmlResult([MarshalAs(UnmanagedType.LPWStr)] string id, int clear, out int size, [MarshalAs(UnmanagedType.LPStr)] StringBuilder xmlResponse, out int outHttpStatus, out int outRetryAfterSeconds);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode)]
        public static extern int LSCLogWrite(string msg);

        [DllImport("MitavanLicenseClient.dll")]
        public static extern int LSCServerCheck(out int status);

        /// <summary>
        /// These two imports use Cdecl explicitly; the others use the default platform calling
        /// convention.
        /// </summary>
        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LSCLoginWithToken(string login, string token, string appName);

        [DllImport("MitavanLicenseClient.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LSCGetLoginResponseInfo(out int status, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sessionIdBuf, int sessionIdBufSize, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder infoBuf, int infoBufSize);

        #endregion

        #region Status helpers

        /// <summary>
        /// Example: -2 matches cErrServiceServerConnect and returns "Server Connect"; any value not
        /// listed, such as -4 or 2, falls through to "Unknown".
        /// </summary>
        public static string GetServiceStatus(int status)
        {
            if (status == (int)ServiceStatus.cErrServiceOk) return "Ok";
            else if (status == (int)ServiceStatus.cErrServiceNotInitialized) return "Not Initialized";
            else if (status == (int)ServiceStatus.cErrServiceFail) return "Failed";
            else if (status == (int)ServiceStatus.cErrServiceInternal) return "Internal Error";
            else if (status == (int)ServiceStatus.cErrServiceInvalidParameter) return "Invalid Parameter";
            else if (status == (int)ServiceStatus.cErrServiceServerConnect) return "Server Connect";
            else return "Unknown";
        }

        /// <summary>
        /// Example: 3 returns "Wrong Password"; 4, negative numbers and anything above 13 fall
        /// through to "Unknown".
        /// </summary>
        public static string GetSessionStatus(int status)
        {
            if (status == (int)SessionStatus.cSessionStatusLoggedin) return "Logged in";
            else if (status == (int)SessionStatus.cSessionStatusEmailNotRegistred) return "Email not registered";
            else if (status == (int)SessionStatus.cSessionStatusHijacked) return "Hijacked";
            else if (status == (int)SessionStatus.cSessionStatusLoginFailTimout) return "Fail Timeout";
            else if (status == (int)SessionStatus.cSessionStatusUnknown) return "Unknown";
            else if (status == (int)SessionStatus.cSessionStatusWrongId) return "Wrong Id";
            else if (status == (int)SessionStatus.cSessionStatusWrongPassword) return "Wrong Password";
            else if (status == (int)SessionStatus.cProfileIncomplete) return "Profile Incomplete";
            else if (status == (int)SessionStatus.cIdpEnabledNoPassword) return "IDP Enabled No Password";
            else if (status == (int)SessionStatus.cIdpLoginRequired) return "IDP Login Required";
            else if (status == (int)SessionStatus.cUnknownLoginError) return "Unknown Login Error";
            else if (status == (int)SessionStatus.cInvalidAccessToken) return "Invalid Access Token";
            else if (status == (int)SessionStatus.cInvalidUser) return "Invalid User";
            else return "Unknown";
        }

        #endregion
    }
}
