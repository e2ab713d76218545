/*
 * Holds two-character tag codes, each as a public field named for the value it labels, plus a
 * Profile name and a nullable id key. Every instance starts with the same codes from the field
 * initializers. Each field stays writable, so one instance can carry a changed code without
 * affecting others.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    public class CustomSIFCodes
    {
        /// <summary>
        /// id is the only property here; the codes below are plain fields, which Entity Framework
        /// Core conventions do not map to columns.
        /// </summary>
        [Key]
        public int? id { get; set; }
        
        public string Profile = "ProjectSpec";
        public string Validation = "VD";
        public string FileTitle = "ST";
        public string CreationDate = "DT";
        public string ModificationDate = "TM";
     
        /// <summary>
        /// The codes are not grouped by letter, and nothing here enforces uniqueness, so check the
        /// full list for a clash before adding a new code.
        /// </summary>
        public string ProjectTime = "PT";
        public string NumberOFITems = "NR";
        public string Language = "LA";
        public string Currency = "CU";
        public string UnitOfMeasure = "UM";
        public string UnitOfVolume = "UV";
        public string UnitOfArea = "UA";
        public string UnitOFWeight = "UW";
        public string TotalListPrice = "TL";
        public string TotalPurchasePrice = "TP";
        public string TotalSellPrice = "TS";
        public string MFG = "MC";
        public string PartNumber = "PN";
        public string Qty = "QT";
        public string PartClass = "PC";
        public string Tag1 = "T1";
        public string Tag2 = "T2";
        public string Tag3 = "T3";
        public string Tag4 = "T4";
        public string Tag5 = "T5";
        public string PartDescription = "PD";
        public string PartDescriptionExt = "PE";
        public string ModelDescription = "MD";
        public string PartDescriptionExp = "ED";

        public string UnitList = "PL";
        public string DealerNet = "DP";
        /// <summary>
        /// Not every code is two letters: CustomerPercent and DealerPercent use "S-" and "P%", so
        /// code that matches or parses these tags must accept punctuation.
        /// </summary>
        public string CustomerPercent = "S-";
        public string UnitCustomer = "SP";
        public string DealerPercent = "P%";
        public string UnitDealer = "BP";
        public string Weight = "WT";
        public string Volume = "VO";
        public string OptionCodes = "ON";
        public string OptionDescriptions = "OD";

        public string NoteName = "AN";
        public string NoteDescriptions = "AD";

        public string Taxable = "TA";

        public string Zone = "PZ";
        public string ImageFileName = "IM";
        public string OK = "CM";
        public string GenericCode = "CG";
        public string TypePath = "TK";
        public string TOCIndex = "TC";

        public string EnterpriseCode = "EC";
        public string EnterpriseDescription = "DE";
        public string SpecialNumber = "SN";
        public string SifNote = "NL";
        public string ReportNote = "NE";

        public string OptionPrice = "OL";
        public string LockedList = "LL";
        public string OptionTableReference = "PO";

        public string OptionPrompt = "OG";
        public string SubOptionGroup = "GX";

        public string KeyNumber = "KW";

        public string IND_Tag = "TG";
    }
}
