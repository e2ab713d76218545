/*
 * Maps one catalog record from a DataRow into an object that XmlSerializer writes as a cat
 * element, with the row's column names reused as the attribute names. The constructor copies each
 * column once. isActive and isCurrent start false, and PriceZone, UpdateStatus and Enterprise are
 * left for callers to set.
 */
using System;
using System.Data;
using PartPreview;

namespace LanleVel.CatalogManager.Models {
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("cat", IsNullable = false)]
    public partial class Catalog {
        /// <summary>
        /// Every column read here must exist. Field&lt;long&gt; throws on a DBNull value for a
        /// non-nullable type, so the id, program, count and DISABLE columns must be non-null.
        /// </summary>
        public Catalog(System.Data.DataRow row = null) {
            isActive = false;
            // FromCatalog
            Id = row.Field<long>("CAT_ID");
            Code = row.Field<string>("CAT_CODE");
            Name = row.Field<string>("CAT_NAME");
            Version = row.Field<string>("VER");
            OriginId = row.Field<long>("ORIGIN_CAT_ID");
            ProgramId = row.Field<long>("PROGRAM_ID");
            // Dates arrive as text, and DateTime.Parse reads them with the current culture. A
            // badly formed string, or one written for another culture, throws FormatException.
            StartDate = DateTime.Parse(row.Field<string>("START_DATE"));
            EndDate = DateTime.Parse(row.Field<string>("END_DATE"));
            isCurrent = false;
            // The count is read as a long and passed through its string form to ToInt32, so 3L
            // becomes "3" and then 3.
            PriceZoneCount = row.Field<long>("PriceZoneCount").ToString().ToInt32();
            // DISABLE is cast straight to CatalogStatus without a range check, so a value with no
            // matching member is kept as a plain number.
            Status = (CatalogStatus)row.Field<long>("DISABLE");
        }

        #region Properties

        [System.Xml.Serialization.XmlAttributeAttribute("Active")]
        public bool isActive { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("CAT_ID")]
        public long Id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("CAT_CODE")]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("CAT_NAME")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("VER")]
        public string Version { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ORIGIN_CAT_ID")]
        public long OriginId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("PROGRAM_ID")]
        public long ProgramId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("DISABLE")]
        public CatalogStatus Status { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("START_DATE")]
        public System.DateTime StartDate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("END_DATE")]
        public System.DateTime EndDate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("isCurrent")]
        public bool isCurrent { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("PriceZone")]
        public int PriceZone { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("PriceZoneCount")]
        public int PriceZoneCount { get; set; }

        #endregion

        #region NonSerialized
        public string UpdateStatus { get; set; }
        public Enterprise Enterprise { get; set; }
        #endregion
    }
}
