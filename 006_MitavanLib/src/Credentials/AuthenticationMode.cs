/*
 * Selects whether authentication uses a session plus a certificate or a session only.
 */
using System.Security.Cryptography.X509Certificates;

namespace Mitavan.Lib.Credentials
{
    public enum AuthenticationMode : int
    {
        SessionPlusCertificate = 0,
        SessionOnly = 1
    }
}
