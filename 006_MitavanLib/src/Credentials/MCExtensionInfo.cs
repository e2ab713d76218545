/*
 * Holds one extension's identity together with the validation results MCClient writes into it. Its
 * expiry dates and day counts are derived from the stored seconds on every read.
 */
using System;

namespace Mitavan.Lib.Credentials
{
    public class MCExtensionInfo
    {
        public byte[] Id { get; set; }
        public int SoftwareId { get; set; }
        public short IdSize { get; set; }
        public string Name { get; set; }
        public string Pkg { get; set; }

        public int SecsUntilCertificateExpire { get; set; }
        public int SecsUntilLicenseExpire { get; set; }
        /// <summary>
        /// Recomputed from the current time on each read, so the date moves forward while the
        /// stored seconds stay the same.
        /// </summary>
        public DateTime UntilCertificateExpire { get => DateTime.Now.AddSeconds(SecsUntilCertificateExpire); }
        public DateTime UntilLicenseExpire { get => DateTime.Now.AddSeconds(SecsUntilLicenseExpire); }
        public LicenseService.CertificateStatus Sc { get; set; }
        public bool LicenseExpiring { get => Sc == LicenseService.CertificateStatus.cCertificateExpired; }
        /// <summary>
        /// Rounds to the nearest whole day; for example, 100,000 seconds (about 1.16 days) gives 1.
        /// </summary>
        public int DaysTilLicenseExpire { get => Convert.ToInt32((UntilLicenseExpire - DateTime.Now).TotalDays); }
        public bool CertificateExpiring { get => Sc == LicenseService.CertificateStatus.cCertificateExpired; }
        public int DaysTilCertificateExpire { get => Convert.ToInt32((UntilCertificateExpire - DateTime.Now).TotalDays); }


        public ExtensionState State { get; set; }

        /// <summary>
        /// Create a new info either from hardcoded data or from XML file
        /// </summary>
        public MCExtensionInfo(ExtensionId id, ExtensionState state = null)
        {
            // Copies the four 64-bit parts in memory order into 32 bytes, matching IdSize.
            Id = ConvertIdSeqToByteArray(new long[] { id.id0, id.id1, id.id2, id.id3 });
            IdSize = 32;
            // id.Pkg must not be null, because ToString is called on it.
            Pkg = ((string)id.Pkg.ToString());
            Name = id.description;
            State = state;
            SoftwareId = id.SoftwareId;
        }


        private byte[] ConvertIdSeqToByteArray(long[] idSeq)
        {
            byte[] result = new byte[idSeq.Length * 8];
            Buffer.BlockCopy(idSeq, 0, result, 0, result.Length);
            return result;
        }
    }
}
