/* Stand-in of the native licence client MitavanLicenseClient.dll (the licence server's client, not to be had).
 * Built with gcc into libMitavanLicenseClient.so and reached through the dllmap in Mitavan.Lib.dll.config.
 * It always refuses: every login answers "failed", no session is ever logged in, every certificate is invalid,
 * no profile, setting or XML-RPC result is given. Nothing here lets a licence check pass. */
#include <stdint.h>
#include <stdio.h>

typedef uint16_t wchar16;   /* LPWStr as Mono marshals it: UTF-16 */

enum { cErrServiceFail = 0, cErrServiceOk = 1 };
enum { cSessionStatusUnknown = 0 };
enum { cCertificateInvalid = 3 };

static void clear(wchar16 *buf, int size) { if (buf && size > 0) buf[0] = 0; }

void LSCInitialize(const wchar16 *workDir) { }
void LSCInitializeRoaming(const wchar16 *workDir) { }
void LSCGetMachineInfo(wchar16 *id, int idSz, wchar16 *name, int nameSz) { clear(id, idSz); clear(name, nameSz); }
void LSCGetVersion(int *major, int *minor, int *revision) { *major = 0; *minor = 0; *revision = 0; }
int LSCGetServicePath(int type, wchar16 *path, int size) { clear(path, size); return cErrServiceFail; }
int LSCSetSetting(const wchar16 *key, const wchar16 *value) { return cErrServiceFail; }
int LSCGetSetting(const wchar16 *key, wchar16 *value, int size) { clear(value, size); return cErrServiceFail; }

/* Logins are refused. */
int LSCLogin(const wchar16 *login, const wchar16 *passwd) { return cErrServiceFail; }
int LSCLoginWithToken(const wchar16 *login, const wchar16 *token, const wchar16 *appName) { return cErrServiceFail; }
int LSCAddSessionPid(int pid) { return cErrServiceFail; }
/* There is never a session to end. */
int LSCLogout(void) { return cErrServiceOk; }

/* The service answers, and no session is logged in. */
int LSCValidateSession(int *status, wchar16 *sessionIdBuf, int sessionIdBufSize, wchar16 *infoBuf, int infoBufSize)
{
    *status = cSessionStatusUnknown;
    clear(sessionIdBuf, sessionIdBufSize);
    clear(infoBuf, infoBufSize);
    return cErrServiceOk;
}

int LSCGetLoginResponseInfo(int *status, wchar16 *sessionIdBuf, int sessionIdBufSize, wchar16 *infoBuf, int infoBufSize)
{
    *status = 0;
    clear(sessionIdBuf, sessionIdBufSize);
    clear(infoBuf, infoBufSize);
    return cErrServiceFail;
}

/* No certificate is valid. */
int LSCValidateExtension(const wchar16 *pkg, int *status, int *secsUntilCertificateExpire, int *secsUntilLicenseExpire)
{
    *status = cCertificateInvalid;
    *secsUntilCertificateExpire = 0;
    *secsUntilLicenseExpire = 0;
    return cErrServiceOk;
}

int LSCGetAllUserCertificates(int checkOnly, int *status) { *status = 0; return cErrServiceFail; }

int LSCValidateMultipleExtensions(const wchar16 *pkgs, short count, int *certStatus, int *secsUntilCertificateExpire, int *secsUntilLicenseExpire, int *status)
{
    *certStatus = cCertificateInvalid;
    *secsUntilCertificateExpire = 0;
    *secsUntilLicenseExpire = 0;
    *status = 0;
    return cErrServiceOk;
}

int LSCGetProfileData(const wchar16 *pkgs, const wchar16 *agent, int *size, wchar16 *strings, int timestamp) { *size = 0; return cErrServiceFail; }
int LSCSetCETMachineStatus(const wchar16 *packages, const wchar16 *statusEntries, int *status) { *status = 0; return cErrServiceFail; }
int LSCCallMyCXml(const wchar16 *id, const uint8_t *xml) { return cErrServiceFail; }

int LSCGetMyCXmlResult(const wchar16 *id, int clearResult, int *size, char *xmlResponse, int *outHttpStatus, int *outRetryAfterSeconds)
{
    *size = 0;
    *outHttpStatus = 0;
    *outRetryAfterSeconds = 0;
    return cErrServiceFail;
}

int LSCLogWrite(const wchar16 *msg) { return cErrServiceOk; }
int LSCServerCheck(int *status) { *status = 0; return cErrServiceFail; }
