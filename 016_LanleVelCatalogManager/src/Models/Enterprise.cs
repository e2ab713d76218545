/*
 * Maps one enterprise record from a DataRow into an object that XmlSerializer writes as an ent
 * element, with the database column names as attribute names. The constructor copies the identity,
 * URL and status columns, then turns six content-flag columns into booleans. isActive starts
 * false, and the Catalogs list is not filled here, so it stays null until a caller assigns it.
 */
using System.Collections.Generic;
using System.Data;

namespace LanleVel.CatalogManager.Models {
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("ent", IsNullable = false)]
    public partial class Enterprise {
        public Enterprise(System.Data.DataRow row) {
            isActive = false;
            // From Enterprise
            Id = row.Field<long>("ID");
            Code = row.Field<string>("ENT_CODE");
            Name = row.Field<string>("ENT_NAME");
            URL = row.Field<string>("URL");
            // DISABLE is cast directly to EnterpriseStatus with no range check, so unknown numbers
            // pass through unchanged.
            Status = (EnterpriseStatus)row.Field<long>("DISABLE");
            // The flag columns arrive as either long or byte, and only the runtime type of
            // HasImages is inspected. The other five flags are assumed to share that type. A
            // DBNull in HasImages is not a long, so it takes the byte branch, where Field<byte>
            // throws.
            if (row["HasImages"].GetType() == typeof(long)) {
                HasImages = row.Field<long>("HasImages").ToBool();
                HasFiles = row.Field<long>("HasFiles").ToBool();
                HasLayers = row.Field<long>("HasLayers").ToBool();
                HasSymbols = row.Field<long>("HasSymbols").ToBool();
                HasSwatches = row.Field<long>("HasSwatches").ToBool();
                HasMaterials = row.Field<long>("HasMaterials").ToBool();
            } else {
                HasImages = row.Field<byte>("HasImages").ToBool();
                HasFiles = row.Field<byte>("HasFiles").ToBool();
                HasLayers = row.Field<byte>("HasLayers").ToBool();
                HasSymbols = row.Field<byte>("HasSymbols").ToBool();
                HasSwatches = row.Field<byte>("HasSwatches").ToBool();
                HasMaterials = row.Field<byte>("HasMaterials").ToBool();
            }
        }

        #region Properties

        [System.Xml.Serialization.XmlAttributeAttribute("Active")]
        public bool isActive { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ID")]
        public long Id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ENT_CODE")]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ENT_NAME")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("URL")]
        public string URL { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("HasImages")]
        public bool HasImages { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("HasFiles")]
        public bool HasFiles { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("HasLayers")]
        public bool HasLayers { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("HasSymbols")]
        public bool HasSymbols { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("HasSwatches")]
        public bool HasSwatches { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("HasMaterials")]
        public bool HasMaterials { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("DISABLE")]
        public EnterpriseStatus Status { get; set; }

        #endregion

        #region NonSerialized
        public List<Catalog> Catalogs { get; set; }
        #endregion
    }
}
