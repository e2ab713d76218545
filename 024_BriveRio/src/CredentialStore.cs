using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace BriveRio
{
    
    /// <summary>
    /// CredentialStore wrapper around the Windows credential manager API.
    /// </summary>
    public sealed class CredentialStore
    {
        /// <summary>Save/overwrite a generic credential.</summary>
        public void Save(string service, string account, string userName, string secret, bool machineWide = true)
        {
            if (secret == null) throw new ArgumentNullException(nameof(secret));
            if (userName == null) throw new ArgumentNullException(nameof(userName));

            NativeMethodsCredStore.WriteGenericCredential(BuildTargetName(service, account), userName, secret, machineWide);
        }

        /// <summary>Read a generic credential. Returns null if not found.</summary>
        public (string username, string password)? Load(string service, string account)
        {
            return NativeMethodsCredStore.ReadGenericCredential(BuildTargetName(service, account));
        }

        /// <summary>Delete a generic credential. Returns false if not found.</summary>
        public bool Delete(string service, string account)
        {
            return NativeMethodsCredStore.DeleteGenericCredential(BuildTargetName(service, account));
        }

        private string BuildTargetName(string service, string account)
        {
            if (string.IsNullOrWhiteSpace(service))
                throw new ArgumentException("Service must not be null or empty.", nameof(service));
            if (string.IsNullOrWhiteSpace(account))
                throw new ArgumentException("Account must not be null or empty.", nameof(account));

            // Ban the separator in the inputs so we can safely split later if ever need to
            if (service.Contains("/") || account.Contains("/"))
                throw new ArgumentException("Service and account must not contain '/'.");

            service = service.Trim().ToLowerInvariant();
            account = account.Trim().ToLowerInvariant();

            return $"{service}/{account}";
        }
    }
    
    internal static class NativeMethodsCredStore
    {
        const uint CRED_PERSIST_SESSION = 1;       // Lasts until logoff
        const uint CRED_PERSIST_LOCAL_MACHINE = 2; // Persists across logoff/reboots on this machine

        enum CRED_TYPE : int { GENERIC = 1 }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct CREDENTIAL
        {
            public uint Flags;
            public CRED_TYPE Type;
            public string TargetName;
            public string Comment;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
            public uint CredentialBlobSize;
            public IntPtr CredentialBlob;
            public uint Persist;
            public uint AttributeCount;
            public IntPtr Attributes;
            public string TargetAlias;
            public string UserName;
        }

        [DllImport("advapi32.dll", EntryPoint = "CredReadW", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool CredRead(string target, CRED_TYPE type, int reservedFlag, out IntPtr credentialPtr);

        [DllImport("advapi32.dll", EntryPoint = "CredWriteW", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool CredWrite([In] ref CREDENTIAL credential, int flags);

        [DllImport("advapi32.dll", EntryPoint = "CredDeleteW", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool CredDelete(string target, CRED_TYPE type, int flags);

        [DllImport("advapi32.dll", EntryPoint = "CredFree", SetLastError = true)]
        static extern void CredFree(IntPtr buffer);

        /// <summary>Write a generic credential (string secret).</summary>
        public static void WriteGenericCredential(string targetName, string userName, string secret, bool machineWide)
        {
            var bytes = Encoding.Unicode.GetBytes(secret);
            IntPtr blob = IntPtr.Zero;
            try
            {
                blob = Marshal.AllocHGlobal(bytes.Length);
                Marshal.Copy(bytes, 0, blob, bytes.Length);

                var cred = new CREDENTIAL
                {
                    Type = CRED_TYPE.GENERIC,
                    TargetName = targetName,
                    UserName = userName,
                    CredentialBlob = blob,
                    CredentialBlobSize = (uint)bytes.Length,
                    Persist = machineWide ? CRED_PERSIST_LOCAL_MACHINE : CRED_PERSIST_SESSION,
                    AttributeCount = 0,
                    Attributes = IntPtr.Zero,
                    Comment = null,
                    TargetAlias = null,
                    Flags = 0
                };

                if (!CredWrite(ref cred, 0))
                    ThrowLastWin32Error($"CredWrite failed for target '{targetName}'.");
            }
            finally
            {
                if (blob != IntPtr.Zero) Marshal.FreeHGlobal(blob);
            }
        }

        /// <summary>Read a generic credential; returns null if not found.</summary>
        public static (string username, string password)? ReadGenericCredential(string targetName)
        {
            if (!CredRead(targetName, CRED_TYPE.GENERIC, 0, out var ptr))
            {
                var err = Marshal.GetLastWin32Error();
                if (err == 1168 /* ERROR_NOT_FOUND */) return null;
                ThrowLastWin32Error($"CredRead failed for target '{targetName}'.", err);
            }

            try
            {
                var cred = Marshal.PtrToStructure<CREDENTIAL>(ptr);
  
                string userName = cred.UserName;
                string secret = null;

                if (cred.CredentialBlob != IntPtr.Zero && cred.CredentialBlobSize > 0)
                {
                    byte[] data = new byte[cred.CredentialBlobSize];
                    Marshal.Copy(cred.CredentialBlob, data, 0, data.Length);
                    secret = Encoding.Unicode.GetString(data).TrimEnd('\0');
                }

                return (userName, secret);
            }
            finally
            {
                if (ptr != IntPtr.Zero) CredFree(ptr);
            }
        }

        /// <summary>Delete a generic credential; returns false if not found.</summary>
        public static bool DeleteGenericCredential(string targetName)
        {
            if (CredDelete(targetName, CRED_TYPE.GENERIC, 0))
                return true;

            int err = Marshal.GetLastWin32Error();
            if (err == 1168 /* ERROR_NOT_FOUND */) return false;
            ThrowLastWin32Error($"CredDelete failed for target '{targetName}'.", err);
            return false;
        }

        static void ThrowLastWin32Error(string message, int error = 0)
        {
            if (error == 0)
            {
                error = Marshal.GetLastWin32Error();
            }
            throw new System.ComponentModel.Win32Exception(error, $"{message} (Win32 error {error})");
        }
    }
    
}
