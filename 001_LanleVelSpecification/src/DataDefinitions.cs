/*
 * Defines the record classes that map items, part options, swatches, pictures, projects, contacts,
 * orders, discounts, taxes and charges to database tables through their Table, Column and Key
 * attributes, all nested inside DataDefinitions. Constructors fill defaults, mostly empty strings,
 * zeroes and a project id of "1" or 1, so most fields of a new object are non-null. ItemData,
 * OptionData and AttributeData add reflection-driven Equals and GetConflicts methods that walk
 * every public property, treat null and empty strings as equal, and report each mismatch as a pair
 * of name/value entries. GetColumnNamesForItemDataClass reads ItemData's Column attributes to list
 * its database column names, and several ToString overrides emit apostrophe-escaped,
 * comma-separated value lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Linq;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace LanleVel.Specification {
    /// <summary>
    /// Holds the static column-name helper and, as nested types, every record class below, so code
    /// outside this class reaches them as DataDefinitions.ItemData, DataDefinitions.OptionData and
    /// so on.
    /// </summary>
    public class DataDefinitions {
  
        /// <summary>
        /// Get all the columns of item data class (ItemData.columns should collect all columns data of this class)
        /// </summary>
        /// <returns>list of columns in individual item object</returns>
        public static List<String> GetColumnNamesForItemDataClass()
        {
            // Builds the list by reflection over ItemData's public properties and takes the Name
            // from each property's ColumnAttribute, so the result holds column names such as
            // LINE_NUMBER rather than property names such as LineNumber. The list keeps the order
            // in which GetProperties returns the properties.
            List<String> newColumns = null;
            try
            {
                // The list is created inside the try, so a reflection failure returns nothing and
                // only surfaces as the tagged exception from the catch block.
                newColumns = new List<string>();
                PropertyInfo[] properties = typeof(ItemData).GetProperties();
                int lengthOfProperties = properties.Length;
                for (int i = 0; i < properties.Length; i++)
                {
                    // Inherited attributes are included because of the true flag, and only the
                    // first ColumnAttribute found on a property is used.
                    object[] properyAttributes = properties[i].GetCustomAttributes(typeof(ColumnAttribute), true);
                    // Properties without a Column attribute are skipped. ID carries only [Key], so
                    // it never appears in the result.
                    if (properyAttributes.Length == 0)
                        continue;
                    ColumnAttribute temp = (ColumnAttribute)properyAttributes[0];
                    newColumns.Add(temp.Name);
                }
            }
            catch (Exception e)
            {
                // Adds the method name to the exception's Data dictionary before rethrowing, so a
                // handler further up can see that the exception passed through here.
                e.Data.Add("GetColumnNamesForItemDataClass", "GetColumnNamesForItemDataClass");
                throw e;
            }
            // When no property has a Column attribute, the result is an empty list, not null.
            return newColumns;
        }

        /// <summary>
        /// One catalogue line item mapped to ITEM_DATA. Every public property here is enumerated by
        /// reflection in GetColumnNamesForItemDataClass, Equals and GetConflicts, so a new property
        /// with a Column attribute joins the column list and the comparisons without further code.
        /// </summary>
        [Table("ITEM_DATA")]
        public class ItemData
        {
            /// <summary>
            /// ID is nullable and Reset never touches it, so a new item has a null key until one is
            /// assigned. Equals and GetConflicts still compare it, so items with the same content
            /// but different IDs are unequal.
            /// </summary>
            [Key]
            public int? ID { get; set; }

            [Column("LINE_NUMBER")]
            public int LineNumber { get; set; }           // Line number in catalogue file
            [Column("STATUS")]
            public int Status { get; set; }               // Status of the item
            [Column("ENT_CODE")]
            public string EnterpriseCode { get; set; }        // Enterprise code for this item         
            [Column("ENT_DESC")]
            public string EnterpriseDescription { get; set; }        // Enterprise description for this item
            [Column("CAT_CODE")]
            public string CatalogCode { get; set; }           // Catalog code for this item (CatalogBook2005)
            [Column("CAT_DESC")]
            public string CatalogDescription { get; set; }    // Catalog description for this item (CatalogBook)
            /// <summary>
            /// Held as text. Reset fills it with the current local time, and Equals and
            /// GetConflicts leave it out of the comparison.
            /// </summary>
            [Column("CAT_DATE")]
            public string CatalogDate { get; set; }
            [Column("CAT_VERSION")]
            public string CatalogVersion { get; set; }
            [Column("QTY")]
            public double Quantity { get; set; }            // Quantity for this item
            [Column("PART_NUM")]
            public string PartNumber { get; set; }            // Part Num. for this item
            [Column("PART_DESC")]
            public string PartDescription { get; set; }       // Part description for this item
            [Column("PART_DESC_EXT")]
            public string PartDescriptionExtended { get; set; }   // Optional extended part description (replaces regular part desc if populated) for this item
            [Column("PART_TYPE")]
            public string PartType { get; set; }              // Part type for this item
            [Column("TAG1")]
            public string Tag1 { get; set; }                  // Tag for item...
            [Column("TAG2")]
            public string Tag2 { get; set; }                  // Tag for item...
            [Column("TAG3")]
            public string Tag3 { get; set; }                  // Tag for item...
            [Column("TAG4")]
            public string Tag4 { get; set; }                  // Tag for item...
            [Column("TAG5")]
            public string Tag5 { get; set; }                  // Tag for item...
            [Column("LIST_PRICE")]
            public double ListPrice { get; set; }           // Unit List Price (Not Including options)
            [Column("LIST_PRICE_LOCKED")]
            public bool ListPriceLocked { get; set; }       // Indicates list price is locked for this line item
            [Column("LIST_PRICE_EXT")]
            public double ListPriceExtended { get; set; }     // Extended List Price (Not Including options)
            [Column("CUSTOMER_PERCENT")]
            public double SellPercent { get; set; }         // Unit Customer Percent (Including options)
            [Column("CUSTOMER_PRICE")]
            public double SellPrice { get; set; }           // Unit Customer Price (Including options)
            [Column("CUSTOMER_EXT")]
            public double SellPriceExtended { get; set; }     // Extended Customer Price (Not Including options)
            [Column("DEALER_PERCENT")]
            public double PurchasePercent { get; set; }     // Unit Dealer Percent (Including options)
            [Column("DEALER_PRICE")]
            public double PurchasePrice { get; set; }       // Unit Dealer Price (Including options)
            [Column("DEALER_EXT")]
            public double PurchasePriceExtended { get; set; } // Extended Dealer Price (Not Including options)
            [Column("MARGIN")]
            public double Margin { get; set; }               
            [Column("MARGIN_PERCENT")]
            public double MarginPercent { get; set; }        //Percentage margin
            [Column("MARGIN_EXT")]
            public double MarginExtended { get; set; }       //Extended margin (quantityxmargin)
            /// <summary>
            /// Reset starts this at 1, not 0.
            /// </summary>
            [Column("PRICE_ZONE")]
            public int PriceZone { get; set; }              // Price Zone of this item
            [Column("PRICE_ZONE_DESC")]
            public string PriceZoneDescription { get; set; }    // Price Zone Description of this item
            [Column("TAXABLE")]
            public bool Taxable { get; set; }               // Indicates this item is Taxable
            [Column("IMAGE_FILE")]
            public string ImageFileName { get; set; }         // Attempts to Display Image Using Full Path
            [Column("PART_CLASS")]
            public string PartClass { get; set; }             // Part Class ...
            [Column("GENERIC_CODE")]
            public string GenericCode { get; set; }           // Generic Code ...
            [Column("WEIGHT")]
            public double Weight { get; set; }              // Unit Weight (Not Including options)
            [Column("WEIGHT_EXT")]
            public double ExtendedWeight { get; set; }        // Extended Weight (Not Including options)
            [Column("VOLUME")]
            public double Volume { get; set; }              // Unit Volume (Not Including options)
            [Column("VOLUME_EXT")]
            public double ExtendedVolume { get; set; }        // Extended Volume (Not including Options)
            [Column("TYPE_PATH")]
            public string TypePath { get; set; }              // Catalog Hierarchy type path for this item (TOCDataTable)
            /// <summary>
            /// Reset starts this at -1, not 0.
            /// </summary>
            [Column("TOC_INDEX")]
            public int TocIndex { get; set; }                // Catalog Hierarchy index value for this item  (TOCDataTable)
            [Column("SPECIAL_NUMBER")]
            public string SpecialNumber { get; set; }         // Special number for this item...
            [Column("SIF_NOTE")]
            public string SifNote { get; set; }               // Attributes Notes (appears in SIF notes column)
            [Column("REPORT_NOTE")]
            public string ReportNote { get; set; }            // General user notes (item note in item detail grid, and also printed in takeoff report)
            /// <summary>
            /// Reset fills this field and ModificationUser with the name of the current Windows
            /// account.
            /// </summary>
            [Column("CREATOR_NAME")]
            public string CreatorName { get; set; }           // Name of person who created this record
            /// <summary>
            /// Both timestamps are text written by Reset from the local clock, and both are
            /// excluded by name from Equals and GetConflicts.
            /// </summary>
            [Column("CREATE_DATE_TIME")]
            public string CreateDateTime { get; set; }        // Date and Time this record was create
            [Column("MODIFICATION_DATE_TIME")]
            public string ModificationDateTime { get; set; }  // Date and Time this record was last modified
            [Column("MODIFICATION_USER")]
            public string ModificationUser { get; set; }      // Current User name which modifies this record
            [Column("LINE_ITEM_NOTES")]
            public string          LineItemNotes { get; set; }      // Notes for this line item regardless of the item type.
            [Column("ALIAS")]
            public string                 Alias { get; set; }       // Alias for this item
            [Column("ALIAS_DESC")]
            public string     AliasDescription { get; set; }       // Alias description for this item
            /// <summary>
            /// Reset defaults this to 1. It is an int here, while most other record classes hold
            /// their project id as the string "1".
            /// </summary>
            [Column("PROJECT_ID")]
            public int                ProjectID { get; set; }       // project Id associated with item
            [Column("RECORD_LOCKED")]
            public bool         RecordLocked { get; set; }       // Record Locked...can't edit
            [Column("BLOCK_ID")]
            public string              BlockId { get; set; }       // Block Id of cad item (linked to part table block Id column)
            [Column("BREAD_CRUMB_TRAIL")]
            public string    CatalogLocation { get; set; }       // Location in catalogue (used to place tag "|" between paths)
            [Column("BLANK3")]
            public string              Blank3 { get; set; }
            [Column("VISUAL_INDICATOR_GRP_ID")]
            public string     VisualIndicatorGroupNumber { get; set; }
            /// <summary>
            /// Binary column that Reset leaves null. ValuesEqual compares it element by element
            /// rather than by reference.
            /// </summary>
            [Column("VISUAL_INDICATOR")]
            public Byte[]         VisualIndicator { get; set; }
            [Column("BLANK6")]
            public string              Blank6 { get; set; }
            [Column("BLANK7")]
            public string              Blank7 { get; set; }
            [Column("BLANK8")]
            public string              Blank8 { get; set; }
            [Column("BLANK9")]
            public double              Blank9 { get; set; }
            [Column("BLANK10")]
            public double             Blank10 { get; set; }
            [Column("AREA")]
            public string                  Area { get; set; }
            [Column("BASE")]
            public double	         Base { get; set; }
            [Column("CATEGORY")]
            public string             Category { get; set; }
            [Column("MARKUP_PERCENT")]
            public double     MarkupPercent { get; set; }
            [Column("PART_KEY")]
            public string              PartKey { get; set; }
            /// <summary>
            /// Also binary and compared by content. In a conflict list, any non-null array appears
            /// as its type name, System.Byte[], rather than as its bytes.
            /// </summary>
            [Column("PREVIEW")]
            public Byte[]              Preview { get; set; }
            [Column("PRICELIST")]
            public string            PriceList { get; set; }
            [Column("SKU")]
            public string                   SKU { get; set; }
            [Column("SOURCE")]
            public string                Source { get; set; }
            [Column("LENGTH")]
            public string                Length { get; set; }
            [Column("INDTAG")]
            public string               IND_Tag { get; set; }
            [Column("RECONFIGURATION")]
            public string        Reconfiguration { get; set; }
            [Column("LEADTIME")]
            public string              Leadtime { get; set; }
            [Column("YARDAGE")]
            public string              Yardage { get; set; }
            [Column("GENERAL_MARKINGS")]
            public string       GeneralMarkings { get; set; }
            [Column("COLOR_CODING")]
            public string          ColorCoding { get; set; }

        /// <summary>
        /// Every new item runs Reset, so construction reads the clock and the current Windows
        /// identity. ID is the only property that Reset does not set.
        /// </summary>
        public ItemData() {
                this.Reset();
            }
        
        /// <summary>
        /// Puts every property except ID back to its starting value, so calling Reset on an
        /// existing item clears its content but keeps its key. Strings become empty rather than
        /// null, byte arrays become null, and numbers become 0. The exceptions are PriceZone and
        /// ProjectID, which become 1, and TocIndex, which becomes -1.
        /// </summary>
        public void Reset()
        {
            this.LineNumber = 0;
            this.Status = 0;
            this.EnterpriseCode = "";
            this.EnterpriseDescription = "";
            this.CatalogCode = "";
            this.CatalogDescription = "";
            // DateTime.ToString uses the current culture, so the exact text depends on the
            // machine's regional settings.
            this.CatalogDate = DateTime.Now.ToString();
            this.CatalogVersion = "";
            this.Quantity = 0;
            this.PartNumber = "";
            this.PartDescription = "";
            this.PartDescriptionExtended = "";
            this.PartType = "";
            this.Tag1 = "";
            this.Tag2 = "";
            this.Tag3 = "";
            this.Tag4 = "";
            this.Tag5 = "";
            this.ListPrice = 0;
            this.ListPriceLocked = false;
            this.ListPriceExtended = 0;
            this.SellPercent = 0;
            this.SellPrice = 0;
            this.SellPriceExtended = 0;
            this.PurchasePercent = 0;
            this.PurchasePrice = 0;
            this.PurchasePriceExtended = 0;
            this.Margin = 0;
            this.MarginPercent = 0;
            this.MarginExtended = 0;
            this.PriceZone = 1;
            this.PriceZoneDescription = "";
            this.Taxable = false;
            this.ImageFileName = "";
            this.PartClass = "";
            this.GenericCode = "";
            this.Weight = 0;
            this.ExtendedWeight = 0;
            this.Volume = 0;
            this.ExtendedVolume = 0;
            this.TypePath = "";
            this.TocIndex = -1;
            this.SpecialNumber = "";
            this.SifNote = "";
            this.ReportNote = "";
            // The identity object is disposed once both name fields hold its Name string.
            // WindowsIdentity.GetCurrent ties ItemData construction to Windows.
            using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
            {
                this.CreatorName = currentIdentity.Name;
                // Creation and modification stamps come from separate DateTime.Now reads, so they
                // can differ if the clock ticks over between the two calls. Comparisons ignore
                // both stamps.
                this.CreateDateTime = DateTime.Now.ToString();
                this.ModificationDateTime = DateTime.Now.ToString();
                this.ModificationUser = currentIdentity.Name;
            }
            this.LineItemNotes = "";
            this.Alias = "";
            this.AliasDescription = "";
            this.ProjectID = 1;
            this.RecordLocked = false;
            this.BlockId = "";
            this.CatalogLocation = "";
            this.Blank3 = "";
            this.VisualIndicatorGroupNumber = "";
            // Binary fields start null, not as empty arrays. Equals and GetConflicts handle null
            // before ValuesEqual ever sees the values.
            this.VisualIndicator = null;
            this.Blank6 = "";
            this.Blank7 = "";
            this.Blank8 = "";
            this.Blank9 = 0;
            this.Blank10 = 0;

            this.Area = "";
            this.Base = 0;
            this.Category = "";
            this.MarkupPercent = 0;
            this.PartKey = "";
            this.Preview = null;
            this.PriceList = "";
            this.SKU = "";
            this.Source = "";
            this.Length = "";
            this.IND_Tag = "";
            this.Reconfiguration = "";
            this.Leadtime = "";
            this.Yardage = "";
            this.GeneralMarkings = "";
            this.ColorCoding ="";
        }

        /// <summary>
        /// Compares property by property over the argument's runtime type and reads each property
        /// from both objects, so the argument needs to be an ItemData. Timestamps are ignored, null
        /// and empty strings count as equal, byte arrays are compared by content, and everything
        /// else uses its own Equals. Example: two items that differ only in CreateDateTime, with
        /// Tag1 null on one and "" on the other, are equal; items with Quantity 2 and Quantity 3
        /// are not.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal.
            if (obj == null)
                return false;

            PropertyInfo[] properties = obj.GetType().GetProperties();
            // The skip test is a substring match, so any property whose name contains
            // ModificationDateTime, CreateDateTime or CatalogDate is left out. Among the current
            // properties, that is exactly those three.
            foreach (PropertyInfo property in properties)
            {
                //Verify following fields are updated or not if created or modified date is modified..
                if(property.Name.Contains("ModificationDateTime") || property.Name.Contains("CreateDateTime") || property.Name.Contains("CatalogDate"))
                    continue;

                // Here thisValue is read from the argument and thatValue from this instance. The
                // test is symmetric, so the order does not change the outcome.
                object thisValue = property.GetValue(obj, null);
                object thatValue = property.GetValue(this, null);

                // For strings, a null on one side matches "" on the other, and two empty values
                // end the check for that property.
                if (property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(thisValue as string) && String.IsNullOrEmpty(thatValue as string))
                    {
                        continue;
                    }
                }

                // After the string case, two nulls match (for example both VisualIndicator arrays,
                // or two null IDs), while exactly one null makes the items unequal at once.
                if (thisValue == null && thatValue == null)
                {
                    continue;
                }
                else if (thisValue == null || thatValue == null)
                {
                    return false;
                }

                // Non-null values go through ValuesEqual. Strings compare by case-sensitive
                // ordinal Equals, so "abc" and "ABC" differ. Doubles compare exactly, so 0.1+0.2
                // and 0.3 differ.
                if (!ValuesEqual(thisValue, thatValue))
                {
                    return false;
                }
            }
            // Reaching this point means no compared property differed.
            return true;
        }

        /// <summary>
        /// Whenever two object do not match this funct. will return the all fields in list which has wrong data
        /// </summary>
        public List<KeyValuePair<string, string>> GetConflicts(ItemData item)
        {
            // Walks the same properties with the same skip rules as Equals, but records every
            // difference through AppendConflict instead of stopping at the first one. A null
            // argument returns null, not the empty list built here, while equal items return an
            // empty list.
            List<KeyValuePair<string, string>> d = new List<KeyValuePair<string, string>>();
            if (item == null)
                return null;

            PropertyInfo[] properties = item.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                //Verify following fields are updated or not if created or modified date is modified..
                if (property.Name.Contains("ModificationDateTime") || property.Name.Contains("CreateDateTime") || property.Name.Contains("CatalogDate"))
                    continue;

                object itemValue = property.GetValue(item, null);
                object thisValue = property.GetValue(this, null);

                if (property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(itemValue as string) && String.IsNullOrEmpty(thisValue as string))
                    {
                        continue;
                    }
                }

                if (itemValue == null && thisValue == null)
                {
                    continue;
                }
                else if (itemValue == null || thisValue == null)
                {
                    // Each mismatch adds two entries under the property name: this item's value
                    // first, then the argument's. Example: Quantity 2 here and 5 in item adds
                    // ("Quantity","2") and then ("Quantity","5"). A null side becomes a null
                    // string value.
                    AppendConflict(property.Name, thisValue, itemValue, ref d);
                }
                else if (!ValuesEqual(itemValue, thisValue))
                {
                    // Byte arrays with different contents are reported too, but both entries then
                    // read System.Byte[], so the text alone does not show how they differ.
                    AppendConflict(property.Name, thisValue, itemValue, ref d);
                }
            }
            // Entries always come in pairs, so the list holds exactly twice as many entries as
            // there are differing properties.
            return d;
        }

        /// <summary>
        /// Uses SequenceEqual only when both values are byte arrays; otherwise it falls back to
        /// a.Equals(b), so a must be non-null. Both callers guarantee this by handling nulls first.
        /// Example: two separate arrays {1,2} and {1,2} are equal, while {1,2} and {1,2,3} are not.
        /// </summary>
        private static bool ValuesEqual(object a, object b)
        {
            byte[] x = a as byte[];
            byte[] y = b as byte[];
            if (x == null || y == null)
                return a.Equals(b);
            return System.Linq.Enumerable.SequenceEqual(x, y);
        }

        /// <summary>
        /// Adds a pair of entries keyed by propID: first the value from this object, then the value
        /// from the compared item, each converted with ToString or left null. The ref parameter
        /// lets it create the list when given null and hand the new list back to the caller.
        /// </summary>
        private void AppendConflict(string propID, object thisValue, object itemValue, ref List<KeyValuePair<string, string>> conflictList)
        {
            if (conflictList == null)
                conflictList = new List<KeyValuePair<string, string>>();

            // A list of KeyValuePair allows repeated keys, which is how both entries of a pair
            // share the property name.
            conflictList.Add(new KeyValuePair<string, string>(propID, (thisValue != null) ? thisValue.ToString() : null));
            conflictList.Add(new KeyValuePair<string, string>(propID, (itemValue != null) ? itemValue.ToString() : null));
        }                                        
    }

    /// <summary>
    /// One option of a part in PART_OPTIONS, linked to its part through PartID. It has the same
    /// reflection-based Equals and GetConflicts as ItemData but without the timestamp skip or
    /// byte-array handling, and none of its properties is an array.
    /// </summary>
    [Table("PART_OPTIONS")]
    public class OptionData
    {
        [Key]
        public int? ID { get; set; }
        [Column("PART_ID")]
        public int PartID { get; set; }
        [Column("CODE")]
        public string Code { get; set; }
        [Column("PROMPT")]
        public string Prompt { get; set; }
        [Column("DESCRIPTION")]
        public string Description { get; set; }
        [Column("PRICE")]
        public double Price { get; set; }
        [Column("OPTION_TABLE_REFERENCE")]
        public string OptionTableReference { get; set; }
        /// <summary>
        /// Held as text. The constructor defaults it to "0" rather than empty.
        /// </summary>
        [Column("KEY_NUMBER")]
        public string KeyNumber { get; set; }
        /// <summary>
        /// The property name differs from its column, G_TABLE_REFERENCE, so search by the column
        /// name when tracing this field through SQL.
        /// </summary>
        [Column("G_TABLE_REFERENCE")]
        public string SubOptionGroup { get; set; }
        [Column("SWATCH_NAME")]
        public string SwatchName { get; set; }

        /// <summary>
        /// Strings start empty, which lets ToString call Contains on each of them. ID stays null.
        /// </summary>
        public OptionData()
        {
            this.Code = "";
            this.PartID = 0;
            this.Prompt = "";
            this.Description = "";
            this.Price = 0;
            this.OptionTableReference = "";
            this.KeyNumber = "0";
            this.SubOptionGroup = "";
            this.SwatchName = "";
        }

        public override string ToString()
        {
            // Produces a comma-separated value list in column order from PART_ID through
            // SWATCH_NAME, without ID. Numbers are written bare, and each string is wrapped in
            // single quotes with any apostrophe doubled. Example: PartID 7, Code O'K and Price
            // 12.5, with the other fields at their defaults, give
            // 7,'O''K','','',12.5,'','0','',''. A null string field throws, and Price uses the
            // current culture's number format.
            return ($"{PartID},'{((Code.Contains("'")) ? Code.Replace("'", "''") : Code)}','{((Prompt.Contains("'")) ? Prompt.Replace("'", "''") : Prompt)}','{((Description.Contains("'")) ? Description.Replace("'", "''") : Description)}',{Price},'{((OptionTableReference.Contains("'")) ? OptionTableReference.Replace("'", "''") : OptionTableReference)}','{((KeyNumber.Contains("'")) ? KeyNumber.Replace("'", "''") : KeyNumber)}','{((SubOptionGroup.Contains("'")) ? SubOptionGroup.Replace("'", "''") : SubOptionGroup)}','{((SwatchName.Contains("'")) ? SwatchName.Replace("'", "''") : SwatchName)}'");
        }
        /// <summary>
        /// Same walk as ItemData.Equals: the argument must be an OptionData, null and empty strings
        /// match, and every other value, ID included, compares with its own Equals. Example: two
        /// options with identical fields but IDs 3 and null are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            PropertyInfo[] properties = obj.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object thisValue = property.GetValue(obj, null);
                object thatValue = property.GetValue(this, null);

                if (property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(thisValue as string) && String.IsNullOrEmpty(thatValue as string))
                    {
                        continue;
                    }
                }

                if (thisValue == null && thatValue == null)
                {
                    continue;

                }
                else if ((thisValue == null) ||
                    (thatValue == null))
                {
                    return false;
                }

                // Plain Equals is enough here because every property is a string, a double, an int
                // or a nullable int.
                if (!thisValue.Equals(thatValue))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Whenever two object do not match this funct. will return the all fields in list which has wrong data
        /// </summary>
        public List<KeyValuePair<string,string>> GetConflicts(OptionData option)
        {
            // Returns null for a null argument; otherwise the list is empty when nothing differs.
            if (option == null)
                return null;

            List<KeyValuePair<string, string>> conflictList = new List<KeyValuePair<string, string>>();
            PropertyInfo[] properties = option.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Here thisValue is read from the argument and thatValue from this option.
                // AppendConflict receives thatValue first, so each pair still lists this option's
                // value before the argument's, matching ItemData.GetConflicts.
                object thisValue = property.GetValue(option, null);
                object thatValue = property.GetValue(this, null);

                if (property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(thisValue as string) && String.IsNullOrEmpty(thatValue as string))
                    {
                        continue;
                    }
                }

                if (thisValue == null && thatValue == null)
                {
                    continue;

                }
                else if ((thisValue == null)||
                    (thatValue == null))
                {
                    AppendConflict(property.Name, thatValue, thisValue, ref conflictList);
                }
                else if (!thisValue.Equals(thatValue))
                {
                    AppendConflict(property.Name, thatValue, thisValue, ref conflictList);
                }
            }
            return conflictList;
        }

        /// <summary>
        /// Values are converted with ToString, so Price appears in the current culture's number
        /// format, and a null side stays a null string.
        /// </summary>
        private void AppendConflict(string propID, object thisValue, object itemValue, ref List<KeyValuePair<string, string>> conflictList)
        {
            if (conflictList == null)
                conflictList = new List<KeyValuePair<string, string>>();

            conflictList.Add(new KeyValuePair<string, string>(propID, (thisValue != null) ? thisValue.ToString() : null));
            conflictList.Add(new KeyValuePair<string, string>(propID, (itemValue != null) ? itemValue.ToString() : null));
        }
    }

    /// <summary>
    /// A saved option entry in OPTION_CLIPBOARD, identified by ClipboardName. Unlike OptionData,
    /// its price is held as text, and it has an active flag that starts false.
    /// </summary>
    [Table("OPTION_CLIPBOARD")]
    public class OptionClipboard
    {
        [Key]
        public int? ID { get; set; }
        [Column("NAME")]
        public string ClipboardName { get; set; }
        [Column("DESCRIPTION")]
        public string ClipboardDecription { get; set; }
        [Column("PROMPT")]
        public string ClipboardOptionPrompt { get; set; }
        [Column("CODE")]
        public string ClipboardOptionCode { get; set; }
        [Column("OPT_DESCRIPTION")]
        public string ClipboardOptionDecription { get; set; }
        /// <summary>
        /// A string column here, not a double, and it starts empty.
        /// </summary>
        [Column("PRICE")]
        public string ClipboardOptionPrice { get; set; }
        [Column("ACTIVE")]
        public bool active { get; set; }

        public OptionClipboard()
        {
            ClipboardName = "";
            ClipboardDecription = "";
            ClipboardOptionPrompt = "";
            ClipboardOptionCode = "";
            ClipboardOptionDecription = "";
            ClipboardOptionPrice = "";
            this.active = false;
        }

    }
    /// <summary>
    /// Extra attributes of a part, linked by PartID. Height, width, depth and dimensions are
    /// strings, so any arithmetic on them needs parsing first. Both counts start at 0.
    /// </summary>
    [Table("PART_DETAILS")]
    public class PartDetails
    {
        [Key]
        public int? ID { get; set; }
        [Column("PART_ID")]
        public int PartID { get; set; }
        [Column("PART_TYPE")]
        public string PartType { get; set; }
        [Column("VENDOR_CODE")]
        public string VendorCode { get; set; }
        [Column("CUST_TAG")]
        public string CustomerTag { get; set; }
        [Column("HEIGHT")]
        public string Height { get; set; }
        [Column("WIDTH")]
        public string Width { get; set; }
        [Column("DEPTH")]
        public string Depth { get; set; }
        [Column("DIMENSIONS")]
        public string Dimensions { get; set; }
        [Column("PKG_COUNT")]
        public int PackageCount { get; set; }
        [Column("LOCK_CNT")]
        public int LockCount { get; set; }
        [Column("DEF_HEIGHT")]
        public string DefaultHeight { get; set; }
        [Column("INSTALL_HEIGHT")]
        public string InstallHeight { get; set; }
        public PartDetails()
        {
            this.PartID = 0;
            this.PartType = "";
            this.VendorCode = "";
            this.CustomerTag = "";
            this.Height = "";
            this.Width = "";
            this.Depth = "";
            this.Dimensions = "";
            this.PackageCount = 0;
            this.LockCount = 0;
            this.DefaultHeight = "";
            this.InstallHeight = "";

        }
    }
    /// <summary>
    /// A note and a description attached to a part through PartId, with the same comparison and
    /// conflict helpers as OptionData.
    /// </summary>
    [Table("ATTRIBUTE_DATA")]
    public class AttributeData
    {
        [Key]
        public int? ID { get; set; }
        [Column("PART_ID")]
        public int PartId { get; set; }
        [Column("NOTE")]
        public string Note { get; set; }
        [Column("DESCRIPTION")]
        public string Description { get; set; }

        /// <summary>
        /// Default construction leaves ID null, sets PartId to -1 and sets both strings to empty.
        /// </summary>
        public AttributeData()
        {
            this.Note = "";
            this.Description = "";
            this.PartId = -1;
        }
        /// <summary>
        /// This constructor sets ID to -1, not null, so new AttributeData("", "", -1) is unequal to
        /// new AttributeData() even though every other field matches. The strings are stored as
        /// given and may be null.
        /// </summary>
        public AttributeData(string in_Note, string in_Description, int in_partId)
        {
            this.ID = -1;
            this.Note = in_Note;
            this.Description = in_Description;
            this.PartId = in_partId;
        }
        public override string ToString()
        {
            // Writes PartId bare, then Note and Description quoted with apostrophes doubled; ID is
            // left out. Example: PartId 4, Note it's and an empty Description give 4,'it''s',''. A
            // null Note or Description throws.
            return ($"{PartId},'{((Note.Contains("'")) ? Note.Replace("'", "''") : Note)}','{((Description.Contains("'")) ? Description.Replace("'", "''") : Description)}'");
        }
        /// <summary>
        /// Compares ID, PartId, Note and Description. The two strings follow the rule that null
        /// equals empty.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            PropertyInfo[] properties = obj.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object thisValue = property.GetValue(obj, null);
                object thatValue = property.GetValue(this, null);

                if (property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(thisValue as string) && String.IsNullOrEmpty(thatValue as string))
                    {
                        continue;
                    }
                }

                if (thisValue == null && thatValue == null)
                {
                    continue;
                }
                else if ((thisValue == null) ||
                    (thatValue == null))
                {
                    return false;
                }

                if (!thisValue.Equals(thatValue))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Whenever two object do not match this funct. will return the all fields in list which has wrong data
        /// </summary>
        public List<KeyValuePair<string, string>> GetConflicts(AttributeData attribute)
        {
            // Pair order matches the other GetConflicts methods: this attribute's value first,
            // then the argument's.
            if (attribute == null)
                return null;

            List<KeyValuePair<string, string>> conflictList = new List<KeyValuePair<string, string>>();
            PropertyInfo[] properties = attribute.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object thisValue = property.GetValue(attribute, null);
                object thatValue = property.GetValue(this, null);

                if (property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(thisValue as string) && String.IsNullOrEmpty(thatValue as string))
                    {
                        continue;
                    }
                }

                if (thisValue == null && thatValue == null)
                {
                    continue;

                }
                else if ((thisValue == null) ||
                    (thatValue == null))
                {
                    AppendConflict(property.Name, thatValue, thisValue, ref conflictList);
                }
                else if (!thisValue.Equals(thatValue))
                {
                    AppendConflict(property.Name, thatValue, thisValue, ref conflictList);
                }
            }
            return conflictList;
        }
        private void AppendConflict(string propID, object thisValue, object itemValue, ref List<KeyValuePair<string, string>> conflictList)
        {
            if (conflictList == null)
                conflictList = new List<KeyValuePair<string, string>>();

            conflictList.Add(new KeyValuePair<string, string>(propID, (thisValue != null) ? thisValue.ToString() : null));
            conflictList.Add(new KeyValuePair<string, string>(propID, (itemValue != null) ? itemValue.ToString() : null));
        }


    }
    /// <summary>
    /// An icon per part held as raw bytes.
    /// </summary>
    [Table("STATUS_ICON_DATA")]
    public class StatusIconData
    {
        [Key]
        public int? ID { get; set; }
        [Column("PART_ID")]
        public int PartID { get; set; }
        [Column("ICON")]
        public byte[] Icon { get; set; }

        public StatusIconData()
        {
            PartID = -1;
            // Icon starts as a non-null, zero-filled ten-byte array rather than null.
            Icon = new byte[10];
        }
    }
    /// <summary>
    /// A named image for a part, along with its catalog code, five tags, a file path and a lock
    /// flag. The image itself is held as raw bytes in Picture.
    /// </summary>
    [Table("PICTURE_DATA")]
    public class PictureData
    {
        [Key]
        public int? ID { get; set; }
        [Column("PART_ID")]
        public int PartID { get; set; }
        [Column("NAME")]
        public string Name { get; set; }
        [Column("IMAGE")]
        public byte[] Picture { get; set; }
        [Column("CAT_CODE")]
        public string CatalogCode { get; set; }
        [Column("TAG1")]
        public string Tag1 { get; set; }
        [Column("TAG2")]
        public string Tag2 { get; set; }
        [Column("TAG3")]
        public string Tag3 { get; set; }
        [Column("TAG4")]
        public string Tag4 { get; set; }
        [Column("TAG5")]
        public string Tag5 { get; set; }
        [Column("PATH")]
        public string FilePath { get; set; }
        [Column("LOCK")]
        public bool Lock { get; set; }
        /// <summary>
        /// The default picture has PartID -1, empty strings, Lock false and a zero-filled ten-byte
        /// Picture array. ID stays null.
        /// </summary>
        public PictureData()
        {
            PartID = -1;
            Name = "";
            Picture = new byte[10];
            CatalogCode = "";
            Tag1 = "";
            Tag2 = "";
            Tag3 = "";
            Tag4 = "";
            Tag5 = "";
            FilePath = "";
            Lock = false;

        }
        /// <summary>
        /// Stores each argument as given, including the array reference, so later changes made
        /// through the caller's in_Image reference show up in Picture. ID stays null.
        /// </summary>
        public PictureData(int in_partID, string in_name, byte[] in_Image, string in_cat_code, string in_t1, string in_t2, string in_t3, string in_t4, string in_t5, string in_path, bool inLock)
        {
            PartID = in_partID;
            Name = in_name;
            Picture = in_Image;
            CatalogCode = in_cat_code;
            Tag1 = in_t1;
            Tag2 = in_t2;
            Tag3 = in_t3;
            Tag4 = in_t4;
            Tag5 = in_t5;
            FilePath = in_path;
            Lock = inLock;
        }
    }
    /// <summary>
    /// Links an option prompt of a part to a named swatch. It has no [Key] property, and
    /// SwatchImage is a System.Drawing Image rather than a byte array.
    /// </summary>
    [Table("PART_OPTION_SWATCHES")]
    public class PartOptionSwatches
    {
        [Column("PART_ID")]
        public int PartID { get; set; }
        [Column("OPTION_PROMPT")]
        public string OptionPrompt { get; set; }
        [Column("SWATCH_NAME")]
        public string SwatchName { get; set; }
        [Column("SWATCH_IMAGE")]
        public Image SwatchImage { get; set; }

        public PartOptionSwatches()
        {
            OptionPrompt = "";
            SwatchName = "";
            SwatchImage = null;
            PartID = -1;
        }
    }
    /// <summary>
    /// A named swatch picture held as an Image object.
    /// </summary>
    [Table("SWATCH_DATA")]
    public class SwatchData
    {
        [Key]
        public int? ID {get; set;}
        [Column("NAME")]
        public string Name { get; set; }
        [Column("IMAGE")]
        public Image Swatch { get; set; }

        public SwatchData()
        {
            Name = "";
            Swatch = null;
        }
        /// <summary>
        /// The third argument, in_optId, becomes the record's ID.
        /// </summary>
        public SwatchData(string in_Name, Image in_Image, int in_optId)
        {
            Name = in_Name;
            Swatch = in_Image;
            ID = in_optId;
        }
    }
    /// <summary>
    /// Three parallel sets of ten numbered properties (names, prompts and images) in one
    /// PART_SWATCH row per part.
    /// </summary>
    [Table("PART_SWATCH")]
    public class PartSwatch
    {
        [Key]
        public int? ID { get; set; }
        [Column("PART_ID")]
        public int PartID { get; set; }
        [Column("SWATCH_NAME1")]
        public string SwatchName1 { get; set;}
        [Column("SWATCH_NAME2")]
        public string SwatchName2 { get; set; }
        [Column("SWATCH_NAME3")]
        public string SwatchName3 { get; set; }
        [Column("SWATCH_NAME4")]
        public string SwatchName4 { get; set; }
        [Column("SWATCH_NAME5")]
        public string SwatchName5 { get; set; }
        [Column("SWATCH_NAME6")]
        public string SwatchName6 { get; set; }
        [Column("SWATCH_NAME7")]
        public string SwatchName7 { get; set; }
        [Column("SWATCH_NAME8")]
        public string SwatchName8 { get; set; }
        [Column("SWATCH_NAME9")]
        public string SwatchName9 { get; set; }
        [Column("SWATCH_NAME10")]
        public string SwatchName10 { get; set; }
        [Column("OPTION_PROMPT1")]
        public string OptionPrompt1 { get; set; }
        [Column("OPTION_PROMPT2")]
        public string OptionPrompt2 { get; set; }
        [Column("OPTION_PROMPT3")]
        public string OptionPrompt3 { get; set; }
        [Column("OPTION_PROMPT4")]
        public string OptionPrompt4 { get; set; }
        [Column("OPTION_PROMPT5")]
        public string OptionPrompt5 { get; set; }
        [Column("OPTION_PROMPT6")]
        public string OptionPrompt6 { get; set; }
        [Column("OPTION_PROMPT7")]
        public string OptionPrompt7 { get; set; }
        [Column("OPTION_PROMPT8")]
        public string OptionPrompt8 { get; set; }
        [Column("OPTION_PROMPT9")]
        public string OptionPrompt9 { get; set; }
        [Column("OPTION_PROMPT10")]
        public string OptionPrompt10 { get; set; }
        [Column("SWATCH_IMAGE1")]
        public Image Swatch1 { get; set; }
        [Column("SWATCH_IMAGE2")]
        public Image Swatch2 { get; set; }
        [Column("SWATCH_IMAGE3")]
        public Image Swatch3 { get; set; }
        [Column("SWATCH_IMAGE4")]
        public Image Swatch4 { get; set; }
        [Column("SWATCH_IMAGE5")]
        public Image Swatch5 { get; set; }
        [Column("SWATCH_IMAGE6")]
        public Image Swatch6 { get; set; }
        [Column("SWATCH_IMAGE7")]
        public Image Swatch7 { get; set; }
        [Column("SWATCH_IMAGE8")]
        public Image Swatch8 { get; set; }
        [Column("SWATCH_IMAGE9")]
        public Image Swatch9 { get; set; }
        [Column("SWATCH_IMAGE10")]
        public Image Swatch10 { get; set; }

        /// <summary>
        /// ID and PartID start at -1, names and prompts start empty, and images start null.
        /// </summary>
        public PartSwatch()
        {
            ID = -1;
            PartID = -1;
            Swatch1 = null;
            Swatch2 = null;
            Swatch3 = null;
            Swatch4 = null;
            Swatch5 = null;
            Swatch6 = null;
            Swatch7 = null;
            Swatch8 = null;
            Swatch9 = null;
            Swatch10 = null;
            SwatchName1 = "";
            SwatchName2 = "";
            SwatchName3 = "";
            SwatchName4 = "";
            SwatchName5 = "";
            SwatchName6 = "";
            SwatchName7 = "";
            SwatchName8 = "";
            SwatchName9 = "";
            SwatchName10 = "";
            OptionPrompt1 = "";
            OptionPrompt2 = "";
            OptionPrompt3 = "";
            OptionPrompt4 = "";
            OptionPrompt5 = "";
            OptionPrompt6 = "";
            OptionPrompt7 = "";
            OptionPrompt8 = "";
            OptionPrompt9 = "";
            OptionPrompt10 = "";
        }
    }
    /// <summary>
    /// Ties a part to a CAD block id and a drawing name.
    /// </summary>
    [Table("CAD_BLOCK_DATA")]
    public class CADBlockInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("PART_ID")]
        public int PartID { get; set; }
        [Column("BLOCK_ID")]
        public string BlockID { get; set; }
        [Column("DRAWING_NAME")]
        public string         DrawingName { get; set; }
        public CADBlockInformation()
        {
            PartID = -1;
            BlockID = "";
            DrawingName = "";
        }
        /// <summary>
        /// Sets ID to -1, while the default constructor leaves it null.
        /// </summary>
        public CADBlockInformation(int in_PartID, string in_blockID, string in_DrawingName)
        {
            ID = -1;
            PartID = in_PartID;
            BlockID = in_blockID;
            DrawingName = in_DrawingName;
        }
    }
    /// <summary>
    /// Four images and four notes per project. ProjectID is a string here, defaulting to "1", while
    /// ItemData.ProjectID is an int, so matching the two takes a conversion.
    /// </summary>
    [Table("PROJECT_CUSTOM_INFO")]
    public class ProjectCustomInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectID { get; set; }
        [Column("PROJECT_IMAGE1")]
        public byte[] ProjectImage1 { get; set; }
        [Column("PROJECT_IMAGE2")]
        public byte[] ProjectImage2 { get; set; }
        [Column("PROJECT_IMAGE3")]
        public byte[] ProjectImage3 { get; set; }
        [Column("PROJECT_IMAGE4")]
        public byte[] ProjectImage4 { get; set; }
        [Column("PROJECT_NOTE1")]
        public string ProjectNote1 { get; set; }
        [Column("PROJECT_NOTE2")]
        public string ProjectNote2 { get; set; }
        [Column("PROJECT_NOTE3")]
        public string ProjectNote3 { get; set; }
        [Column("PROJECT_NOTE4")]
        public string ProjectNote4 { get; set; }
        public ProjectCustomInformation()
        {
            // ID starts at -1, ProjectID at "1", notes empty and images null.
            ID = -1;
            ProjectID = "1";
            ProjectNote1 = "";
            ProjectNote2 = "";
            ProjectNote3 = "";
            ProjectNote4 = "";
            ProjectImage1 = null;
            ProjectImage2 =null;
            ProjectImage3 =null;
            ProjectImage4 =null;
        }
    }
    /// <summary>
    /// Summary row for a group of a project's items, with a record count, totals, average
    /// percentages and up to four images.
    /// </summary>
    [Table("GROUP_INFORMATION")]
    public class GroupInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectID { get; set; }
        [Column("GROUP_BY")]
        public string GroupedBy { get; set; }
        [Column("NAME")]
        public string GroupName { get; set; }
        [Column("DESCRIPTION")]
        public string GroupDescription { get; set; }
        [Column("TOTAL_RECORDS")]
        public int TotalRecords { get; set; }
        /// <summary>
        /// The constructor does not set this field or OptionsInGroup, so both start null while the
        /// other strings start empty.
        /// </summary>
        [Column("MFG_IN_GROUP")]
        public string MfgsInGroup { get; set; }
        [Column("TOTAL_LIST")]
        public double TotalList { get; set; }
        [Column("TOTAL_DEALER")]
        public double TotalDealer { get; set; }
        [Column("TOTAL_CUSTOMER")]
        public double TotalCustomer { get; set; }
        [Column("TOTAL_MARGIN")]
        public double TotalMargin { get; set; }
        [Column("AVG_DEALER_PERCENT")]
        public double AverageDealerPercent { get; set; }
        [Column("AVG_CUSTOMER_PERCENT")]
        public double AverageCustomerPercent { get; set; }
        [Column("AVG_MARGIN_PERCENT")]
        public double AverageMarginPercent { get; set; }
        [Column("OPTIONS_IN_GROUP")]
        public string OptionsInGroup { get; set; }
        [Column("IMAGE1")]
        public byte[] Image1 { get; set; }
        [Column("IMAGE2")]
        public byte[] Image2 { get; set; }
        [Column("IMAGE3")]
        public byte[] Image3 { get; set; }
        [Column("IMAGE4")]
        public byte[] Image4 { get; set; }
        public GroupInformation()
        {
            // ID starts at -1, ProjectID at "1", and all totals and averages at 0.
            ID = -1;
            ProjectID = "1";
            GroupedBy = "";
            GroupName = "";
            GroupDescription = "";
            TotalRecords = 0;
            TotalList = 0.00;
            TotalDealer = 0.00;
            TotalCustomer = 0.00;
            TotalMargin = 0.00;
            AverageDealerPercent = 0.00;
            AverageCustomerPercent = 0.00;
            AverageMarginPercent = 0.00;
            Image1 = null;
            Image2 = null;
            Image3 = null;
            Image4 = null;
        }
    }
    /// <summary>
    /// A typed, named entry with a description and a text ColumnData value, stored in
    /// COLUMN_VIEWING_DATA.
    /// </summary>
    [Table("COLUMN_VIEWING_DATA")]
    public class ColumnViewData
    {
        [Key]
        public int? ID { get; set; }
        [Column("TYPE")]
        public string Type { get; set; }
        [Column("NAME")]
        public string Name { get; set; }
        [Column("DESCRIPTION")]
        public string Description { get; set; }
        [Column("COLUMNDATA")]
        public string ColumnData { get; set; }
        public ColumnViewData()
        {
            Type = "";
            Name = "";
            Description = "";
            ColumnData = "";
        }
        /// <summary>
        /// Doubles apostrophes in Description and ColumnData as they are stored, so these two
        /// properties hold escaped text; Type and Name are kept as given. A null description or
        /// column data throws, and ID is set to -1.
        /// </summary>
        public ColumnViewData(string in_Type, string in_Name, string in_Description, string in_ColumnData)
        {
            ID = -1;
            Type = in_Type;
            Name = in_Name;
            Description = in_Description.Replace("'","''");
            ColumnData = in_ColumnData.Replace("'", "''");
        }
        /// <summary>
        /// Emits Type unquoted, then Name and Description quoted with apostrophes doubled.
        /// ColumnData and ID are not included.
        /// </summary>
        public override string ToString()
        {
            return ($"{Type},'{((Name.Contains("'")) ? Name.Replace("'", "''") : Name)}','{((Description.Contains("'")) ? Description.Replace("'", "''") : Description)}'");
        }
    }
    /// <summary>
    /// Holds one static map from a string key to ItemInformation, shared by every user in the
    /// process. It stays null until some caller assigns it.
    /// </summary>
    public class ColumnInformation
    {
        public static Dictionary<string, ItemInformation> itemInfo = null;
        /// <summary>
        /// A key, a caption and an index backed by plain private fields. The default constructor
        /// gives empty strings and index -1.
        /// </summary>
        public class ItemInformation
        {
            private string m_key;
            private string m_Caption;
            private int m_index;
            public ItemInformation()
            {
                m_key = "";
                m_Caption = "";
                m_index = -1;
            }
            public ItemInformation(string in_key, string in_caption, int in_index)
            {
                m_key = in_key;
                m_Caption = in_caption;
                m_index = in_index;
            }
            public string Key { get { return m_key; } set { m_key = value; } }
            public string Caption { get { return m_Caption; } set { m_Caption = value; } }
            public int Index { get { return m_index; } set { m_index = value; } }
        }
    }
    /// <summary>
    /// Notes for a discount table of a project, with start and end dates held as text.
    /// </summary>
    [Table("DISCOUNT_NOTES")]
    public class DiscountNotes
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectID { get; set; }
        [Column("TABLE_NAME")]
        public string tableName { get; set; }
        [Column("START_DATE")]
        public string startDate{ get; set; }
        [Column("END_DATE")]
        public string endDate { get; set; }
        [Column("DESCRIPTION_NOTES")]
        public string descriptionNotes { get; set; }
        public DiscountNotes()
        {
            ProjectID = "1";
            tableName = "";
            // Both dates default to now, converted with the current culture. Two separate clock
            // reads mean they can differ slightly.
            startDate = Convert.ToString(DateTime.Now);
            endDate = Convert.ToString(DateTime.Now); ;
            descriptionNotes = "";
        }
    }
    /// <summary>
    /// One discount rule for a project, scoped by manufacturer, catalog, part number, generic code
    /// and five tags. Some column names here are mixed case (Manufacturer_Code, Catalog_Code, Name)
    /// and must be matched exactly as written.
    /// </summary>
    [Table("DISCOUNTS")]
    public class DiscountData
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectID { get; set; }
        [Column("Manufacturer_Code")]
        public string Manufacturer { get; set; }
        [Column("Catalog_Code")]
        public string CatalogCode { get; set; }        
        [Column("PART_NUMBER")]
        public string PartNumber { get; set; }          
        [Column("GENERIC_CODE")]
        public string GenericCode { get; set; }
        [Column("GENERIC_DESC")]
        public string Description { get; set; }
        [Column("TAG1")]
        public string Tag1 { get; set; }                  
        [Column("TAG2")]
        public string Tag2 { get; set; }                  
        [Column("TAG3")]
        public string Tag3 { get; set; }                  
        [Column("TAG4")]
        public string Tag4 { get; set; }                  
        [Column("TAG5")]
        public string Tag5 { get; set; }
        [Column("DEALER_PERCENT_MINUS")]
        public double DealerPercentMinus { get; set; }         
        /// <summary>
        /// Each dealer and customer percentage has a matching formula string, marked by the F
        /// suffix. The class stores both values and evaluates nothing.
        /// </summary>
        [Column("DEALER_PERCENT_MINUS_FORMULA")]
        public string DealerPercentMinusF { get; set; }
        [Column("DEALER_PERCENT_PLUS_FORMULA")]
        public string DealerPercentPlusF { get; set; }
        [Column("DEALER_PERCENT_PLUS")]
        public double DealerPercentPlus { get; set; }     
        [Column("DEALER_SERVICE_FEE")]
        public double DealerServiceFee { get; set; }
        [Column("CUSTOMER_PERCENT_MINUS")]
        public double CustomerPercentMinus { get; set; }        
        [Column("CUSTOMER_PERCENT_PLUS")]
        public double CustomerPercentPlus { get; set; }
        [Column("CUSTOMER_PERCENT_MINUS_FORMULA")]
        public string CustomerPercentMinusF { get; set; }
        [Column("CUSTOMER_PERCENT_PLUS_FORMULA")]
        public string CustomerPercentPlusF { get; set; }
        [Column("MARGIN_PERCENT")]
        public double MarginPercent { get; set; }
        [Column("COST_PERCENT")]
        public double costPercent { get; set; }
        /// <summary>
        /// Tier is text even though it defaults to "0". Min and Max are doubles that start at 0.
        /// </summary>
        [Column("TIER")]
        public string Tier { get; set; }
        [Column("MIN")]
        public double Min { get; set; }
        [Column("MAX")]
        public double Max { get; set; }
        [Column("ACTIVE")]
        public bool active { get; set; }
        [Column("CURRENTLY_APPLIED")]
        public bool CurrentlyApplied { get; set; }
        /// <summary>
        /// Create and modification dates here start empty, not at the current time as in ItemData
        /// and ProjectInformation.
        /// </summary>
        [Column("CREATE_DATE")]
        public string CreateDate { get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { get; set; }      
        [Column("VERSION")]
        public string Version { get; set; }
        [Column("SPECIFIC_DISCOUNT")]
        public bool Specific { get; set; }
        [Column("Name")]
        public string Name { get; set; }
        /// <summary>
        /// Every string starts empty except ProjectID, which starts at "1", and Tier, which starts
        /// at "0". Numbers start at 0, both flags start false, and ID stays null.
        /// </summary>
        public DiscountData()
        {
            ProjectID= "1";
            Manufacturer= "";
            CatalogCode= "";
            PartNumber= "";
            GenericCode= "";
            Description= "";
            Tag1= "";
            Tag2= "";
            Tag3= "";
            Tag4= "";
            Tag5= "";
            DealerPercentMinus= 0;
            DealerPercentMinusF= "";
            DealerPercentPlusF = "";
            DealerPercentPlus= 0;
            DealerServiceFee= 0;
            CustomerPercentMinus= 0;
            CustomerPercentPlus= 0;
            CustomerPercentMinusF = "";
            CustomerPercentPlusF = "";
            MarginPercent= 0;
            costPercent = 0;
            active= false;
            CurrentlyApplied= false;
            CreateDate= "";
            ModificationDate = "";
            Version = "";
            Tier = "0";
            Min = 0;
            Max = 0;
            Name = "";
            Specific = false;
    }
    }
    /// <summary>
    /// Project manager User information
    /// </summary>
    [Table("PROJECT_INFORMATION")]
    public class ProjectInformation
    {
        /// <summary>
        /// The key here is the lower-case id. DataId is a separate text identifier that defaults to
        /// empty.
        /// </summary>
        [Key]
        public int? id { get; set; }
        [Column("DATA_ID")]
        public string DataId { get; set; }
        [Column("PRJ_NAME")]
        public string ProjectName { get; set; }
        [Column("PRJ_FILENAME")]
        public string ProjectFileName { get; set; }
        [Column("NUMBER_OF_RECORDS")]
        public int NumberOfRecords { get; set; }
        [Column("CREATE_DATE")]
        public string CreationDate { get; set; }
        [Column("MOD_DATE")]
        public string ModificationDate { get; set; }
        [Column("VERSION")]
        public string Version { get; set; }
        [Column("CURRENCY")]
        public string Currency { get; set; }
        [Column("LANGUAGE")]
        public string Language { get; set; }
        [Column("UNIT_OF_MEASURE")]
        public string UnitOfMeasure { get; set; }
        [Column("UNIT_OF_VOLUME")]
        public string UnitOfVolume { get; set; }
        [Column("UNIT_OF_WEIGHT")]
        public string UnitOfWeight { get; set; }
        [Column("UNIT_OF_AREA")]
        public string UnitOfArea { get; set; }
        [Column("TOTAL_LIST")]
        public double TotalList { get; set; }
        [Column("TOTAL_SELL")]
        public double TotalSell { get; set; }
        [Column("TOTAL_SELL_PERCENTAGE")]
        public double TotalSellPercentage { get; set; }
        [Column("TOTAL_PURCHASE")]
        public double TotalPurchase { get; set; }
        [Column("TOTAL_PURCHASE_PERCENTAGE")]
        public double TotalPurchasePercentage { get; set; }
        [Column("TOTAL_MARGIN")]
        public double TotalMargin { get; set; }
        [Column("TOTAL_MARGIN_PERCENTAGE")]
        public double TotalMarginPercentage { get; set; }
        [Column("TOTAL_DEALER_CHARGE_TAX")]
        public double TotalDealerChargeTax { get; set; }
        [Column("TOTAL_CUSTOMER_CHARGE_TAX")]
        public double TotalCustomerChargeTax { get; set; }
        [Column("TOTAL_DEALER_ORDER")]
        public double TotalDealerOrder { get; set; }
        [Column("TOTAL_CUSTOMER_ORDER")]
        public double TotalCustomerOrder { get; set; }
        [Column("USER_ID")]
        public int UserId { get; set; }
        [Column("STANDARD_OPTION_FILE")]
        public string StandardOptionFile { get; set; }
        /// <summary>
        /// Both dates start as the current time in current-culture text, Version as "-1", Currency
        /// as "USD", Language as "English", the four unit fields as "SI" and the totals as 0.
        /// TotalDealerChargeTax, TotalCustomerChargeTax and TotalDealerOrder are not set and keep a
        /// double's default of 0.
        /// </summary>
        public ProjectInformation()
        {
            DataId = "";
            ProjectName = "";                 
            ProjectFileName = "";             
            NumberOfRecords = 0;             
            CreationDate = DateTime.Now.ToString();        
            ModificationDate = DateTime.Now.ToString();    
            Version = "-1";                    
            Currency = "USD";                  
            Language = "English";              
            UnitOfMeasure = "SI";              
            UnitOfVolume = "SI";               
            UnitOfWeight = "SI";               
            UnitOfArea = "SI";               
            TotalList = 0.00;               
            TotalSell = 0.00;               
            TotalSellPercentage = 0.00;     
            TotalPurchase = 0.00;           
            TotalPurchasePercentage = 0.00; 
            TotalMargin = 0.00;             
            TotalMarginPercentage = 0.00;   
            TotalCustomerOrder = 0;
            UserId = 0;
            StandardOptionFile = "";
            
        }
    }
    /// <summary>
    /// Contact details for a person attached to a project. ProjectId defaults to "1", and every
    /// other text field starts empty.
    /// </summary>
    [Table("PROJECT_MANAGEMENT")]
    public class ProjectManagement
    {
        [Key]
        public int? id { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("NAME")]
        public string Name{ get; set; }
        [Column("SALES_NUMBER")]
        public string SalesNumber { get; set; }
        [Column("DEPARTMENT")]
        public string Department{ get; set; }
        [Column("PHONE")]
        public string Phone { get; set; }
        [Column("MOBILE")]
        public string Mobile{ get; set; }
        [Column("EMAIL")]
        public string Email { get; set; }
        [Column("CUSTOM")]
        public string Custom { get; set; }

        public ProjectManagement()
        {
            this.Custom = "";
            this.Email = "";
            this.Mobile = "";
            this.Phone = "";
            this.Department = "";
            this.SalesNumber = "";
            this.Name = "";
            this.ProjectId = "1"; 
        }
    }
    /// <summary>
    /// Client User information
    /// </summary>
    [Table("CLIENTS")]
    public class ClientInformation
    {
        /// <summary>
        /// Client record with name, address and phone, dates held as text, and a UserId that starts
        /// at 0. Unlike the project-scoped records, it has no project id.
        /// </summary>
        [Key]
        public int? ID { get; set; }
        [Column("FIRSTNAME")]
        public string FirstName { set; get; }
        [Column("LASTNAME")]
        public string LastName { set; get; }
        [Column("ADDRESS")]
        public string Address { set; get; }
        [Column("CITY")]
        public string City { set; get; }
        [Column("STATE")]
        public string State { set; get; }
        [Column("COUNTRY")]
        public string Country { set; get; }
        [Column("PHONE")]
        public string Phone { set; get; }
        [Column("CREATE_DATE")]
        public string CreateDate { set; get; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { set; get; }
        [Column("USER_ID")]
        public int UserId { set; get; }

        public ClientInformation()
        {
            this.UserId = 0;
            this.ModificationDate = "";
            this.CreateDate = "";
            this.Phone = "";
            this.Country = "";
            this.State = "";
            this.City = "";
            this.Address = "";
            this.LastName = "";
            this.FirstName = "";
        }
    }
    /// <summary>
    /// Dealer contact and address for a project, linked to a client through ClientID. Text fields
    /// start empty, ProjectId starts at "1" and ClientID at 0.
    /// </summary>
    [Table("DEALERINFO")]
    public class DealerInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("TYPE")]
        public string Type { get; set; }
        [Column("CODE")]
        public string Code { get; set; }
        [Column("COMPANY")]
        public string Company { get; set; }
        [Column("ADDRESS1")]
        public string Address1 { get; set; }
        [Column("ADDRESS2")]
        public string Address2 { get; set; }
        [Column("ADDRESS3")]
        public string Address3 { get; set; }
        [Column("CITY")]
        public string City { get; set; }
        [Column("STATE")]
        public string State { get; set; }
        [Column("COUNTRY")]
        public string Country { get; set; }
        [Column("POSTALCODE")]
        public string PostalCode { get; set; }
        [Column("CONTACTNAME")]
        public string ContactName { get; set; }
        [Column("PHONE")]
        public string Phone { get; set; }
        [Column("EMAIL")]
        public string Email { get; set; }
        [Column("CREATE_DATE")]
        public string CreateDate { get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { get; set; }
        [Column("CLIENT_ID")]
        public int ClientID { get; set; }
        public DealerInformation()
        {
            ClientID = 0;
            ProjectId = "1";
            ModificationDate = "";
            CreateDate = "";
            Type = "";
            Code = "";
            Company = "";
            Phone ="";
            Country = "";
            PostalCode = "";
            State = "";
            City = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            Email = "";
            ContactName = "";
        }
    }
    /// <summary>
    /// Same fields as DealerInformation plus the custom text column, stored in SOLDTO. The same
    /// defaults apply, with custom also starting empty.
    /// </summary>
    [Table("SOLDTO")]
    public class SoldToInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("TYPE")]
        public string Type { get; set; }
        [Column("CODE")]
        public string Code { get; set; }
        [Column("COMPANY")]
        public string Company { get; set; }
        [Column("ADDRESS1")]
        public string Address1 { get; set; }
        [Column("ADDRESS2")]
        public string Address2 { get; set; }
        [Column("ADDRESS3")]
        public string Address3 { get; set; }
        [Column("CITY")]
        public string City { get; set; }
        [Column("STATE")]
        public string State {get; set; }
        [Column("COUNTRY")]
        public string Country {get; set; }
        [Column("POSTALCODE")]
        public string PostalCode { get; set; }
        [Column("CONTACTNAME")]
        public string ContactName { get; set; }
        [Column("PHONE")]
        public string Phone {get; set; }
        [Column("EMAIL")]
        public string Email {get; set; }
        [Column("CUSTOM")]
        public string custom {get; set; }
        [Column("CREATE_DATE")]
        public string CreateDate {get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate {get; set; }
        [Column("CLIENT_ID")]
        public int ClientID { get; set; }
        public SoldToInformation()
        {
            ClientID = 0;
            ProjectId = "1";
            ModificationDate = "";
            CreateDate = "";
            Type = "";
            Code = "";
            Company = "";
            Phone = "";
            Country = "";
            PostalCode = "";
            State = "";
            City = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            Email = "";
            ContactName = "";
            custom = "";
        }
    }
    
    /// <summary>
    /// Same fields and defaults as SoldToInformation, stored in SHIPTO.
    /// </summary>
    [Table("SHIPTO")]
    public class ShipToInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("TYPE")]
        public string Type { get; set; }
        [Column("CODE")]
        public string Code { get; set; }
        [Column("COMPANY")]
        public string Company { get; set; }
        [Column("ADDRESS1")]
        public string Address1 { get; set; }
        [Column("ADDRESS2")]
        public string Address2 { get; set; }
        [Column("ADDRESS3")]
        public string Address3 { get; set; }
        [Column("CITY")]
        public string City { get; set; }
        [Column("STATE")]
        public string State { get; set; }
        [Column("COUNTRY")]
        public string Country { get; set; }
        [Column("POSTALCODE")]
        public string PostalCode { get; set; }
        [Column("CONTACTNAME")]
        public string ContactName { get; set; }
        [Column("PHONE")]
        public string Phone { get; set; }
        [Column("EMAIL")]
        public string Email { get; set; }
        [Column("CUSTOM")]
        public string custom { get; set; }
        [Column("CREATE_DATE")]
        public string CreateDate { get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { get; set; }
        [Column("CLIENT_ID")]
        public int ClientID { get; set; }
        public ShipToInformation()
        {
            ClientID = 0;
            ProjectId = "1";
            ModificationDate = "";
            CreateDate = "";
            Type = "";
            Company = "";
            Code = "";
            Phone = "";
            Country = "";
            PostalCode = "";
            State = "";
            City = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            Email = "";
            ContactName = "";
            custom = "";
        }
    }
    /// <summary>
    /// An address record like the sold-to and ship-to ones but without ClientID. The constructor
    /// leaves Code, Company and custom null, while the other strings start empty.
    /// </summary>
    [Table("ADDRESS_3")]
    public class Address3Information
    {
        [Key]
        public int? ID { get; set; }
        [Column("TYPE")]
        public string Type {get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("CODE")]
        public string Code { get; set; }
        [Column("COMPANY")]
        public string Company { get; set; }
        [Column("ADDRESS1")]
        public string Address1 { get; set; }
        [Column("ADDRESS2")]
        public string Address2 { get; set; }
        [Column("ADDRESS3")]
        public string Address3 { get; set; }
        [Column("CITY")]
        public string City { get; set; }
        [Column("STATE")]
        public string State { get; set; }
        [Column("COUNTRY")]
        public string Country { get; set; }
        [Column("POSTALCODE")]
        public string PostalCode { get; set; }
        [Column("CONTACTNAME")]
        public string ContactName { get; set; }
        [Column("PHONE")]
        public string Phone { get; set; }
        [Column("EMAIL")]
        public string email { get; set; }
        [Column("CUSTOM")]
        public string custom { get; set; }
        [Column("CREATE_DATE")]
        public string CreateDate { get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { get; set; }
        public Address3Information()
        {
            ProjectId = "1";
            ModificationDate = "";
            CreateDate = "";
            Type = "";
            Phone = "";
            Country = "";
            PostalCode = "";
            State = "";
            City = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            email = "";
            ContactName="";
        }
    }

    /// <summary>
    /// Bill-to details for a client, with a single address line and a fax number. Strings start
    /// empty, ClientID starts at 0 and ID stays null.
    /// </summary>
    [Table("BILLTO")]
    public class BillingInformation
    {
        [Key] 
        public int? ID { get; set; }
        [Column("CODE")]
        public string Code { get; set; }
        [Column("COMPANY")]
        public string Company { get; set; }
        [Column("ADDRESS")]
        public string Address { get; set; }
        [Column("CITY")]
        public string City { get; set; }
        [Column("STATE")]
        public string State { get; set; }
        [Column("COUNTRY")]
        public string Country { get; set; }
        [Column("POSTALCODE")]
        public string PostalCode { get; set; }
        [Column("CONTACTNAME")]
        public string ContactName { get; set; }
        [Column("PHONE")]
        public string Phone { get; set; }
        [Column("FAX")]
        public string Fax { get; set; }
        [Column("CREATE_DATE")]
        public string CreateDate { get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { get; set; }
        [Column("CLIENT_ID")]
        public int ClientID { get; set; }
        public BillingInformation()
        {
            this.Company = "";
            this.Code = "";
            this.ModificationDate = "";
            this.CreateDate = "";
            this.Phone = "";
            this.Country = "";
            this.PostalCode = "";
            this.State = "";
            this.City = "";
            this.Address = "";
            this.Fax = "";
            this.ContactName = "";
            this.ClientID = 0;
        }
    }
    /// <summary>
    /// Same fields as BillingInformation, but its constructor sets nothing, so every string starts
    /// null and ClientID starts at 0.
    /// </summary>
    [Table("INSTALLATION_INFO")]
    public class InstallationInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("CODE")]
        public string Code { get; set; }
        [Column("COMPANY")]
        public string Company { get; set; }
        [Column("ADDRESS")]
        public string Address { get; set; }
        [Column("CITY")]
        public string City { get; set; }
        [Column("STATE")] 
        public string State { get; set; }
        [Column("COUNTRY")]
        public string Country { get; set; }
        [Column("POSTALCODE")]
        public string PostalCode { get; set; }
        [Column("CONTACTNAME")]
        public string ContactName { get; set; }
        [Column("PHONE")]
        public string Phone { get; set; }
        [Column("FAX")]
        public string Fax { get; set; }
        [Column("CREATE_DATE")]
        public string CreateDate { get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { get; set; }
        [Column("CLIENT_ID")]
        public int ClientID { get; set; }
        public InstallationInformation()
        {
        }
    }

    /// <summary>
    /// Order header for a project: purchase, job, contract, account and revision numbers; three
    /// dealer and three customer label/value pairs; and order, ship and install dates with notes.
    /// Every one of these is text.
    /// </summary>
    [Table("ORDER_INFORMATION")]
    public class OrderInformation
    {
        [Key]
        public int? ID { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("TYPE")]
        public string type { get; set; }
        [Column("PO_NUMBER")]
        public string PoNumber { get; set; }
        [Column("JOB_NUMBER")]
        public string JobNumber { get; set; }
        [Column("CONTRACT_NUMBER")]
        public string ContractNumber { get; set; }
        [Column("ACCOUNT_NUMBER")]
        public string AccountNumber { get; set; }
        [Column("REVISION_NUMBER")]
        public string RevisionNumber { get; set; }
        [Column("AUTHORIZED_BY")]
        public string AuthorizedBy { get; set; }           
        [Column("ORDER_TYPE")]
        public string OrderType { get; set; }           
        [Column("DEALER_CUSTOM1_LBL")]
        public string DealerCustom1LBL { get; set; }    
        [Column("DEALER_CUSTOM1_VALUE")]
        public string DealerCustom1Value { get; set; }  
        [Column("DEALER_CUSTOM2_LBL")]
        public string DealerCustom2LBL { get; set; }    
        [Column("DEALER_CUSTOM2_VALUE")]
        public string DealerCustom2Value { get; set; }  
        [Column("DEALER_CUSTOM3_LBL")]
        public string DealerCustom3LBL { get; set; }    
        [Column("DEALER_CUSTOM3_VALUE")]
        public string DealerCustom3Value { get; set; }  
        [Column("CUSTOMER_CUSTOM1_LBL")]
        public string CustomerCustom1LBL { get; set; }  
        [Column("CUSTOMER_CUSTOM1_VALUE")]
        public string CustomerCustom1Value { get; set; }
        [Column("CUSTOMER_CUSTOM2_LBL")]
        public string CustomerCustom2LBL { get; set; }  
        [Column("CUSTOMER_CUSTOM2_VALUE")]
        public string CustomerCustom2Value { get; set; }
        [Column("CUSTOMER_CUSTOM3_LBL")]
        public string CustomerCustom3LBL { get; set; }  
        [Column("CUSTOMER_CUSTOM3_VALUE")]
        public string CustomerCustom3Value { get; set; }
        [Column("ORDER_DATE")]
        public string OrderDate { get; set; }           
        [Column("ORDER_NOTE")]
        public string OrderNote { get; set; }           
        [Column("SHIP_DATE")]
        public string ShipDate { get; set; }            
        [Column("SHIP_NOTE")]
        public string ShipNote { get; set; }            
        [Column("INSTALL_DATE")]
        public string InstallDate { get; set; }         
        [Column("INSTALL_NOTE")]
        public string InstallNote { get; set; }
        [Column("BILL_TYPE")]
        public string BillType { get; set; }           
        /// <summary>
        /// Every field starts empty except ProjectId, which starts at "1".
        /// </summary>
        public OrderInformation()
        {
            ProjectId = "1";
            type = "";
            PoNumber = "";
            JobNumber = "";
            ContractNumber = "";
            AccountNumber = "";
            RevisionNumber = "";
            AuthorizedBy = "";
            OrderType = "";
            DealerCustom1LBL = "";
            DealerCustom1Value = "";
            DealerCustom2LBL = "";
            DealerCustom2Value = "";
            DealerCustom3LBL = "";
            DealerCustom3Value = "";
            CustomerCustom1LBL = "";
            CustomerCustom1Value = "";
            CustomerCustom2LBL = "";
            CustomerCustom2Value = "";
            CustomerCustom3LBL = "";
            CustomerCustom3Value = "";
            OrderDate = "";
            OrderNote = "";
            ShipDate = "";
            ShipNote = "";
            InstallDate = "";
            InstallNote = "";
            BillType = "";
        }
    }
    /// <summary>
    /// Comments and shipping notes with dates held as text. The constructor sets nothing, so every
    /// string starts null, and the record has no project id.
    /// </summary>
    [Table("COMMENTS")]
    public class OrderComments
    {
        [Key]
        public int? ID { get; set; }
        [Column("COMMENTS")]
        public string Comments { get; set; }
        [Column("SHIPPING_NOTES")]
        public string ShippingNotes { get; set; }
        [Column("CREATE_DATE")]
        public string CreateDate { get; set; }
        [Column("MODIFICATION_DATE")]
        public string ModificationDate { get; set; }
        public OrderComments()
        {

        }
    }
    /// <summary>
    /// Nine general and four custom note texts for a project. ProjectId is an int here, defaulting
    /// to 1, while most other project-scoped records use the string "1".
    /// </summary>
    [Table("NOTES")]
    public class NotesTable
    {
        [Key]
        public int? id { get; set; }
        [Column("PROJECT_ID")]
        public int ProjectId { get; set; }
        [Column("NOTES")]
        public string Notes { get; set; }
        [Column("NOTES1")]
        public string Notes1 { get; set; }
        [Column("NOTES2")]
        public string Notes2 { get; set; }
        [Column("NOTES3")]
        public string Notes3 { get; set; }
        [Column("NOTES4")]
        public string Notes4 { get; set; }
        [Column("NOTES5")]
        public string Notes5 { get; set; }
        [Column("NOTES6")]
        public string Notes6 { get; set; }
        [Column("NOTES7")]
        public string Notes7 { get; set; }
        [Column("NOTES8")]
        public string Notes8 { get; set; }
        [Column("CUSTOM_NOTES")]
        public string CustomNotes { get; set; }
        [Column("CUSTOM_NOTES1")]
        public string CustomNotes1 { get; set; }
        [Column("CUSTOM_NOTES2")]
        public string CustomNotes2 { get; set; }
        [Column("CUSTOM_NOTES3")]
        public string CustomNotes3 { get; set; }
        public NotesTable()
        {
            ProjectId = 1;
            CustomNotes1 = "";
            CustomNotes2 = "";
            CustomNotes3 = "";
            CustomNotes = "";
            Notes1 = "";
            Notes2= "";
            Notes3= "";
            Notes4= "";
            Notes5= "";
            Notes6= "";
            Notes7= "";
            Notes8= "";
            Notes ="";
        }
    }
    /// <summary>
    /// A tax line for a project with a rate, an apply-to value and an amount. The amount is held
    /// both as a double and as the text StrTaxAmount, and this class does not derive one from the
    /// other.
    /// </summary>
    [Table("TAX")]
    public class AddedTax
    {
        [Key]
        public int? id { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("DESCRIPTION")]
        public string Description { get; set; }
        [Column("TAX_RATE")]
        public double TaxRate { get; set; }
        [Column("APPLY_TO")]
        public string ApplyTo { get; set; }
        [Column("TAX_AMOUNT")]
        public double TaxAmount { get; set; }
        [Column("STRTAX_AMOUNT")]
        public string StrTaxAmount { get; set; }
        public AddedTax()
        {
            ProjectId = "1";
            Description = "";
            TaxRate = 0;
            ApplyTo = "";
            TaxAmount = 0;
            // The text amount starts as "0.00", while TaxAmount starts at 0.
            StrTaxAmount = "0.00";
        }
    }
    /// <summary>
    /// An extra charge for a project with a percentage, what the percentage is of, a choice, a
    /// bill-to party, an amount, a taxable flag and a charge amount. The charge amount is also held
    /// as text in StrChargeAmount, which starts as "0.00".
    /// </summary>
    [Table("ADDITIONAL_CHARGE")]
    public class AdditionalCharge
    {
        [Key]
        public int? id { get; set; }
        [Column("PROJECT_ID")]
        public string ProjectId { get; set; }
        [Column("DESCRIPTION")]
        public string Description { get; set; }
        [Column("PERCENTAGE")]
        public double Percentage{ get; set; }
        [Column("PERCENTAGE_OF")]
        public string PercentageOf { get; set; }
        [Column("CHOICE_OF")]
        public string ChoiceOf { get; set; }
        [Column("BILL_TO")]
        public string BillTo { get; set; }
        [Column("AMOUNT")]
        public double Amount { get; set; }
        [Column("TAXABLE")]
        public bool Taxable { get; set; }
        [Column("CHARGE_AMOUNT")]
        public double ChargeAmount { get; set; }
        [Column("ENT_CODE")]
        public string EnterpriseCode { get; set; }
        [Column("CAT_CODE")]
        public string CatalogueCode { get; set; }
        [Column("STRCHARGE_AMOUNT")]
        public string StrChargeAmount { get; set; }
        public AdditionalCharge()
        {
            ProjectId = "1";
            Description = "";
            Percentage = 0;
            // The catalogue and enterprise codes default to the literal strings "ALL CAT" and "ALL
            // MFG" rather than empty, so code that compares these fields sees those values on a
            // new charge.
            CatalogueCode ="ALL CAT";
            PercentageOf = "";
            ChoiceOf = "";
            BillTo = "";
            Amount = 0;
            Taxable = false;
            ChargeAmount = 0;
            EnterpriseCode = "ALL MFG";
            StrChargeAmount = "0.00";
        }

    }
    /// <summary>
    /// A standard option for a part, identified by part number, enterprise code, catalog code and
    /// five tags. The OPT_COUNT_COL value is held as a string.
    /// </summary>
    [Table("STANDARD_OPTION_DATA")]
    public class StandardOptionData
    {
        [Key]
        public int? ID {get; set; } 
        [Column("PART_NUM")]
        public string PartNumber { get; set; }        
        [Column("ENT_CODE")]
        public string EnterpriseCode { get; set; }    
        [Column("CAT_CODE")]
        public string CatalogCode { get; set; }       
        [Column("TAG1")]
        public string Tag1 { get; set; }              
        [Column("TAG2")]
        public string Tag2 { get; set; }              
        [Column("TAG3")]
        public string Tag3 { get; set; }              
        [Column("TAG4")]
        public string Tag4 { get; set; }              
        [Column("TAG5")]
        public string Tag5 { get; set; }               
        [Column("OPTION_CODE")]
        public string OptionCode { get; set; }        
        [Column("OPTION_DESC")]
        public string OptionDescription { get; set; } 
        [Column("OPT_COUNT_COL")]
        public string OptionColumnCount { get; set; } 
        /// <summary>
        /// The constructor sets nothing, so every property, including the key, starts null.
        /// </summary>
        public StandardOptionData(){}
    }

    }
}
