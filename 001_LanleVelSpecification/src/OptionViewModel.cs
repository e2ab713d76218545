/*
 * Defines per-column metadata for two tables, item lines and their options, and a helper that
 * turns a DataTable into a list of objects. Each column is an ItemInformation record giving its
 * key, heading text, sequence number, visibility and value kind. ItemColumns.data and
 * OptionColumns.data are static dictionaries built once, on first use of their class, keyed by the
 * same string the record holds in Key. They are shared by every caller, so setting Visible or
 * Caption on a record changes it for all readers. DataTableExtensions.ToList works on its own: it
 * copies each DataRow into a new object by matching columns to properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using static LanleVel.Specification.OptionColumns;

namespace LanleVel.Specification
{
    /// <summary>
    /// Mutable record describing one column: the lookup key, the heading shown for it, its sequence
    /// number, whether it is shown, and what kind of value it holds.
    /// </summary>
    public class ItemInformation : Object
    {
        string m_key;
        string m_Caption;
        /// <summary>
        /// Sequence number of the column; the tables number from 1, so the -1 set by the
        /// parameterless constructor is outside every range they use.
        /// </summary>
        int m_index;
        bool m_visible;
        DataType m_dataType;

        /// <summary>
        /// Defaults give an empty key and heading, index -1, visible, and String type; callers must
        /// set at least Key before using the record in a keyed table.
        /// </summary>
        public ItemInformation()
        {
            m_key = "";
            m_Caption = "";
            m_index = -1;
            m_visible = true;
            m_dataType = ItemInformation.DataType.String;
        }
        /// <summary>
        /// Stores the five values as given with no checks, so a null key or a duplicate index is
        /// accepted here and only matters to code that reads the record.
        /// </summary>
        public ItemInformation(string in_key, string in_caption, int in_index, bool in_visible, DataType in_type)
        {
            m_key = in_key;
            m_Caption = in_caption;
            m_index = in_index;
            m_visible = in_visible;
            m_dataType = in_type;
        }
        /// <summary>
        /// Properties read and write the backing fields directly; because the table records are
        /// shared, a set through any reference is seen by every other holder.
        /// </summary>
        public string Key { get => m_key; set => m_key = value; }
        public string Caption { get => m_Caption; set => m_Caption = value; }
        public int Index { get => m_index; set => m_index = value; }
        public bool Visible { get => m_visible; set => m_visible = value; }
        public DataType DataValueType { get => m_dataType; set => m_dataType = value; }

        /// <summary>
        /// Value kinds used by the tables: Image marks picture columns such as INDICATOR and
        /// PREVIEW, Boolean marks flags such as TAXABLE and RECORD_LOCKED, and date columns such as
        /// CAT_DATE are declared String rather than a kind of their own.
        /// </summary>
        public enum DataType
        {
            Numeric,
            String,
            Image,
            Boolean
        }
    }
    /// <summary>
    /// Holds only the static item column table; the constructor does nothing, and instances carry
    /// no state of their own.
    /// </summary>
    public class ItemColumns : System.Object
    {
        public ItemColumns()
        {
        }
        /// <summary>
        /// Ninety entries with Index running 1 to 90 in declaration order; only ID and PROJECT_ID
        /// are declared hidden. Each key is written twice as a literal, once as the dictionary key
        /// and once as Key, so both must be edited together. A repeated dictionary key makes Add
        /// throw during type initialization, which surfaces as a TypeInitializationException on the
        /// first use of ItemColumns. A new column added at the end would take Index 91 to keep the
        /// sequence unbroken.
        /// </summary>
        public static Dictionary<string, ItemInformation> data = new Dictionary<string, ItemInformation>
                {
//                                                                                                Key                         Column Heading                              Index   Visible  Data Type 
                     { "ID",                          new ItemInformation("ID",                       "Item ID",                              1,       false, ItemInformation.DataType.Numeric) },
                     { "STATUS",                      new ItemInformation("STATUS",                   "Status",                               2,       true, ItemInformation.DataType.Numeric) },
                     { "INDICATOR",                   new ItemInformation("INDICATOR",                "Status Indicator",                     3,       true, ItemInformation.DataType.Image) },
                     { "IMAGE",                       new ItemInformation("IMAGE",                    "Image",                                4,       true, ItemInformation.DataType.Image) },
                     { "ENT_CODE",                    new ItemInformation("ENT_CODE",                 "Manufacturer Code",                    5,       true, ItemInformation.DataType.String) },
                     { "CAT_CODE",                    new ItemInformation("CAT_CODE",                 "Catalogue Code",                       6,       true, ItemInformation.DataType.String) },
                     { "QTY",                         new ItemInformation("QTY",                      "Quantity",                             7,       true, ItemInformation.DataType.Numeric) },
                     { "PART_NUM",                    new ItemInformation("PART_NUM",                 "Part Number",                          8,       true, ItemInformation.DataType.String) },
                     { "PART_DESC",                   new ItemInformation("PART_DESC",                "Part Description",                     9,       true, ItemInformation.DataType.String) },
                     { "OPTION_PROMPT",               new ItemInformation("OPTION_PROMPT",            "Option Prompt",                       10,       true, ItemInformation.DataType.String) },
                     { "OPTION_CODE",                 new ItemInformation("OPTION_CODE",              "Option Code",                         11,       true, ItemInformation.DataType.String) },
                     { "OPTION_DESC",                 new ItemInformation("OPTION_DESC",              "Option Description",                  12,       true, ItemInformation.DataType.String) },
                     { "OPTION_PRICE",                new ItemInformation("OPTION_PRICE",             "Option Price",                        13,       true, ItemInformation.DataType.Numeric) },
                     { "TAG1",                        new ItemInformation("TAG1",                     "Tag 1",                               14,       true, ItemInformation.DataType.String) },
                     { "TAG2",                        new ItemInformation("TAG2",                     "Tag 2",                               15,       true, ItemInformation.DataType.String) },
                     { "TAG3",                        new ItemInformation("TAG3",                     "Tag 3",                               16,       true, ItemInformation.DataType.String) },
                     { "TAG4",                        new ItemInformation("TAG4",                     "Tag 4",                               17,       true, ItemInformation.DataType.String) },
                     { "TAG5",                        new ItemInformation("TAG5",                     "Tag 5",                               18,       true, ItemInformation.DataType.String) },
                     { "LIST_PRICE",                  new ItemInformation("LIST_PRICE",               "Unit Price",                          19,       true, ItemInformation.DataType.Numeric) },
                     { "DEALER_PRICE",                new ItemInformation("DEALER_PRICE",             "Unit Dealer",                         20,       true, ItemInformation.DataType.Numeric) },
                     { "CUSTOMER_PRICE",              new ItemInformation("CUSTOMER_PRICE",           "Unit Customer",                       21,       true, ItemInformation.DataType.Numeric) },
                     { "LIST_PRICE_EXT",              new ItemInformation("LIST_PRICE_EXT",           "Unit Price Ext",                      22,       true, ItemInformation.DataType.Numeric) },
                     { "DEALER_EXT",                  new ItemInformation("DEALER_EXT",               "Extended Dealer",                     23,       true, ItemInformation.DataType.Numeric) },
                     { "CUSTOMER_EXT",                new ItemInformation("CUSTOMER_EXT",             "Extended Customer",                   24,       true, ItemInformation.DataType.Numeric) },
                     { "DEALER_PERCENT",              new ItemInformation("DEALER_PERCENT",           "% Dealer",                            25,       true, ItemInformation.DataType.Numeric) },
                     { "CUSTOMER_PERCENT",            new ItemInformation("CUSTOMER_PERCENT",         "% Customer",                          26,       true, ItemInformation.DataType.Numeric) },
                     { "MARGIN_PERCENT",              new ItemInformation("MARGIN_PERCENT",           "% Margin",                            27,       true, ItemInformation.DataType.Numeric) },
                     { "MARGIN",                      new ItemInformation("MARGIN",                   "Margin $",                            28,       true, ItemInformation.DataType.Numeric) },
                     { "MARGIN_EXT",                  new ItemInformation("MARGIN_EXT",               "Extended Margin",                     29,       true, ItemInformation.DataType.Numeric) },
                     { "WEIGHT",                      new ItemInformation("WEIGHT",                   "Weight",                              30,       true, ItemInformation.DataType.Numeric) },
                     { "WEIGHT_EXT",                  new ItemInformation("WEIGHT_EXT",               "Extended Weight",                     31,       true, ItemInformation.DataType.Numeric) },
                     { "VOLUME",                      new ItemInformation("VOLUME",                   "Volume",                              32,       true, ItemInformation.DataType.Numeric) },
                     { "VOLUME_EXT",                  new ItemInformation("VOLUME_EXT",               "Extended Volume",                     33,       true, ItemInformation.DataType.Numeric) },
                     { "SPECIAL_NUMBER",              new ItemInformation("SPECIAL_NUMBER",           "Special Number",                      34,       true, ItemInformation.DataType.Numeric) },
                     { "SIF_NOTE",                    new ItemInformation("SIF_NOTE",                 "SIF Note",                            35,       true, ItemInformation.DataType.String) },
                     { "REPORT_NOTE",                 new ItemInformation("REPORT_NOTE",              "Report Note",                         36,       true, ItemInformation.DataType.String) },
                     { "ENT_DESC",                    new ItemInformation("ENT_DESC",                 "Manufacturer Description",            37,       true, ItemInformation.DataType.String) },
                     { "CAT_DESC",                    new ItemInformation("CAT_DESC",                 "Catalogue Description",               38,       true, ItemInformation.DataType.String) },
                     { "CAT_VERSION",                 new ItemInformation("CAT_VERSION",              "Catalogue Version",                   39,       true, ItemInformation.DataType.String) },
                     { "CAT_DATE",                    new ItemInformation("CAT_DATE",                 "Catalogue Date",                      40,       true, ItemInformation.DataType.String) },
                     { "PART_DESC_EXT",               new ItemInformation("PART_DESC_EXT",            "Error Description",                   41,       true, ItemInformation.DataType.String) },
                     { "PART_TYPE",                   new ItemInformation("PART_TYPE",                "Part Type",                           42,       true, ItemInformation.DataType.String) },
                     { "LIST_PRICE_LOCKED",           new ItemInformation("LIST_PRICE_LOCKED",        "Unit Price Locked",                   43,       true, ItemInformation.DataType.Boolean) },
                     { "PRICE_ZONE",                  new ItemInformation("PRICE_ZONE",               "Price Zone",                          44,       true, ItemInformation.DataType.Numeric) },
                     { "PRICE_ZONE_DESC",             new ItemInformation("PRICE_ZONE_DESC",          "Price Zone Description",              45,       true, ItemInformation.DataType.String) },
                     { "TAXABLE",                     new ItemInformation("TAXABLE",                  "Taxable",                             46,       true, ItemInformation.DataType.Boolean) },
                     { "IMAGE_FILE",                  new ItemInformation("IMAGE_FILE",               "Image Filename",                      47,       true, ItemInformation.DataType.String) },
                     { "PART_CLASS",                  new ItemInformation("PART_CLASS",               "Part Class",                          48,       true, ItemInformation.DataType.String) },
                     { "GENERIC_CODE",                new ItemInformation("GENERIC_CODE",             "Generic Code",                        49,       true, ItemInformation.DataType.String) },
                     { "TYPE_PATH",                   new ItemInformation("TYPE_PATH",                "Type Path",                           50,       true, ItemInformation.DataType.String) },
                     { "TOC_INDEX",                   new ItemInformation("TOC_INDEX",                "Table Of Contents Index",             51,       true, ItemInformation.DataType.Numeric) },
                     { "CREATOR_NAME",                new ItemInformation("CREATOR_NAME",             "Created By",                          52,       true, ItemInformation.DataType.String) },
                     { "CREATE_DATE_TIME",            new ItemInformation("CREATE_DATE_TIME",         "Creation Date",                       53,       true, ItemInformation.DataType.String) },
                     { "MODIFICATION_DATE_TIME",      new ItemInformation("MODIFICATION_DATE_TIME",   "Modification Date",                   54,       true, ItemInformation.DataType.String) },
                     { "MODIFICATION_USER",           new ItemInformation("MODIFICATION_USER",        "Modified By",                         55,       true, ItemInformation.DataType.String) },
                     { "LINE_ITEM_NOTES",             new ItemInformation("LINE_ITEM_NOTES",          "Comment",                             56,       true, ItemInformation.DataType.String) },
                     { "LINE_NUMBER",                 new ItemInformation("LINE_NUMBER",              "Record Number",                       57,       true, ItemInformation.DataType.Numeric) },
                     { "ALIAS",                       new ItemInformation("ALIAS",                    "Alias",                               58,       true, ItemInformation.DataType.String) },
                     { "ALIAS_DESC",                  new ItemInformation("ALIAS_DESC",               "Alias Description",                   59,       true, ItemInformation.DataType.String) },
                     { "PROJECT_ID",                  new ItemInformation("PROJECT_ID",               "Project ID",                          60,       false, ItemInformation.DataType.Numeric) },
                     { "ATTRIBUTE_NOTE",              new ItemInformation("ATTRIBUTE_NOTE",           "Attribute Note",                      61,       true, ItemInformation.DataType.String) },
                     { "ATTRIBUTE_DESCRIPTION",       new ItemInformation("ATTRIBUTE_DESCRIPTION",    "Attribute Description",               62,       true, ItemInformation.DataType.String) },
                     { "RECORD_LOCKED",               new ItemInformation("RECORD_LOCKED",            "Record Locked",                       63,       true, ItemInformation.DataType.Boolean) },
                     { "BLOCK_ID",                    new ItemInformation("BLOCK_ID",                 "Blank Column 1",                      64,       true, ItemInformation.DataType.String) },
                     { "BREAD_CRUMB_TRAIL",           new ItemInformation("BREAD_CRUMB_TRAIL",        "Catalogue Location",                  65,       true, ItemInformation.DataType.String) },
                     { "BLANK3",                      new ItemInformation("BLANK3",                   "Blank Column 3",                      66,       true, ItemInformation.DataType.String) },
                     { "VISUAL_INDICATOR_GRP_ID",     new ItemInformation("VISUAL_INDICATOR_GRP_ID",  "Visual Group Number",                 67,       true, ItemInformation.DataType.String) },
                     { "VISUAL_INDICATOR",            new ItemInformation("VISUAL_INDICATOR",         "Visual Indicator",                    68,       true, ItemInformation.DataType.Image) },
                     { "BLANK6",                      new ItemInformation("BLANK6",                   "Blank Column 6",                      69,       true, ItemInformation.DataType.String) },
                     { "BLANK7",                      new ItemInformation("BLANK7",                   "Blank Column 7",                      70,       true, ItemInformation.DataType.String) },
                     { "BLANK8",                      new ItemInformation("BLANK8",                   "Blank Column 8",                      71,       true, ItemInformation.DataType.String) },
                     { "BLANK9",                      new ItemInformation("BLANK9",                   "Blank Column 9",                      72,       true, ItemInformation.DataType.Numeric) },
                     { "BLANK10",                     new ItemInformation("BLANK10",                  "Blank Column 10",                     73,       true, ItemInformation.DataType.Numeric) },
                     { "VISUAL_GROUP_IMAGE",          new ItemInformation("VISUAL_GROUP_IMAGE",       "Icon",                                74,       true, ItemInformation.DataType.Image) },
                     { "AREA",                        new ItemInformation("AREA",                     "Area",                                75,       true, ItemInformation.DataType.String) },
                     { "BASE",                        new ItemInformation("BASE",                     "Base List",                           76,       true, ItemInformation.DataType.Numeric) },
                     { "CATEGORY",                    new ItemInformation("CATEGORY",                 "Category",                            77,       true, ItemInformation.DataType.String) },
                     { "MARKUP_PERCENT",              new ItemInformation("MARKUP_PERCENT",           "% Markup",                            78,       true, ItemInformation.DataType.Numeric) },
                     { "PART_KEY",                    new ItemInformation("PART_KEY",                 "Part Key",                            79,       true, ItemInformation.DataType.String) },
                     { "PREVIEW",                     new ItemInformation("PREVIEW",                  "Preview",                             80,       true, ItemInformation.DataType.Image) },
                     { "PRICELIST",                   new ItemInformation("PRICELIST",                "Price List",                          81,       true, ItemInformation.DataType.String) },
                     { "SKU",                         new ItemInformation("SKU",                      "SKU",                                 82,       true, ItemInformation.DataType.String) },
                     { "SOURCE",                      new ItemInformation("SOURCE",                   "Source",                              83,       true, ItemInformation.DataType.String) },
                     { "LENGTH",                      new ItemInformation("LENGTH",                    "Length",                              84,       true, ItemInformation.DataType.String) }, 
                     { "INDTAG",                      new ItemInformation("INDTAG",                    "IND Tag",                             85,       true, ItemInformation.DataType.String) }, 
                     { "RECONFIGURATION",             new ItemInformation("RECONFIGURATION",           "Reconfiguration",                     86,       true, ItemInformation.DataType.String) }, 
                     { "LEADTIME",                    new ItemInformation("LEADTIME",                  "Lead Time",                           87,       true, ItemInformation.DataType.String) }, 
                     { "YARDAGE",                     new ItemInformation("YARDAGE",                   "Material Quantity",                   88,       true, ItemInformation.DataType.String) }, 
                     { "GENERAL_MARKINGS",            new ItemInformation("GENERAL_MARKINGS",          "General Markings",                    89,       true, ItemInformation.DataType.String) }, 
                     { "COLOR_CODING",                new ItemInformation("COLOR_CODING",              "Color Coding",                        90,       true, ItemInformation.DataType.String) }, 
                };
    }

    /// <summary>
    /// Holds the DataTable-to-object mapper; ToList takes the table as an ordinary parameter rather
    /// than as an extension receiver, so it is called as
    /// DataTableExtensions.ToList&lt;T&gt;(table).
    /// </summary>
    public static class DataTableExtensions
    {
        /// <summary>
        /// Builds one T per row, in row order, using T's parameterless constructor, then fills
        /// every property whose column exists and is not DBNull. Properties with no matching
        /// column, or a DBNull value, keep whatever T's constructor set. An empty table gives an
        /// empty list; a null table throws at dt.Rows. The first conversion failure stops the whole
        /// call, so no partial list is returned.
        /// </summary>
        public static List<T> ToList<T>(DataTable dt) where T: class, new ()
        {
            // Properties are fetched once per call and reused for every row, rather than reflected
            // again on each row.
            var properties = typeof(T).GetProperties();
            var list = new List<T>();

            foreach (DataRow row in dt.Rows)
            {
                // A fresh T per row, so rows never share an instance even when T's constructor
                // sets defaults.
                var item = new T();
                foreach (var prop in properties)
                {
                    // The [Column] attribute from System.ComponentModel.DataAnnotations.Schema
                    // lets a property bind to a column whose name differs from its own.
                    var colAttr = prop.GetCustomAttribute<System.ComponentModel.DataAnnotations.Schema.ColumnAttribute>();
                    // Falls back to the property name when there is no attribute or its Name is
                    // null; for example, a property Qty marked [Column("QTY")] reads column QTY,
                    // while an unmarked property PART_NUM reads column PART_NUM.
                    var colName = colAttr?.Name ?? prop.Name;

                    // Skips the property when the table has no such column or the cell is DBNull,
                    // leaving its constructed default in place.
                    if(dt.Columns.Contains(colName) && row[colName] != DBNull.Value)
                    {
                        // The cell value is boxed as object; its runtime type is whatever the
                        // DataColumn holds, not yet the property's type.
                        var value = row[colName];

                        if (value == DBNull.Value)
                        {
                            prop.SetValue(item, null); // Explicitly set to null
                        }
                        else
                        {
                            // Get the target type for the property
                            var targetType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

                            // Try converting the value to the target type
                            try
                            {
                                // Nullable properties are unwrapped first, so an int? property
                                // converts to int and then stores as int?. Enum values are parsed
                                // from the cell's text, ignoring case; for example, "numeric" for
                                // an ItemInformation.DataType property becomes DataType.Numeric,
                                // and text naming no member throws and is wrapped below.
                                if (targetType.IsEnum)
                                {
                                    prop.SetValue(item, Enum.Parse(targetType, row[colName].ToString(), true));
                                }
                                else if (targetType == typeof(Guid))
                                {
                                    // Guid cells are converted through their string form, so a
                                    // cell holding text or a Guid both work as long as the text
                                    // parses.
                                    prop.SetValue(item, Guid.Parse(row[colName].ToString()));
                                }
                                else if (targetType == typeof(byte[]))
                                {
                                    // Binary cells are assigned with an as-cast: a byte[] cell is
                                    // stored as is, and any other cell type stores null rather
                                    // than throwing.
                                    prop.SetValue(item, (row[colName] as byte[])); // Handle binary data
                                }
                                else
                                {
                                    // Everything else goes through Convert.ChangeType, which needs
                                    // an IConvertible cell value. For example, a double 2.7 bound
                                    // to an int property becomes 3, and text "12" bound to an int
                                    // becomes 12, while text "abc" throws FormatException, which
                                    // is wrapped below.
                                    prop.SetValue(item, Convert.ChangeType(row[colName], targetType));
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure in the branches above, including SetValue on a
                                // property with no setter, is rethrown with the column name and
                                // target type, keeping the original as the inner exception.
                                throw new InvalidOperationException($"Error converting column '{colName}' to property type '{targetType}'.", ex);
                            }
                        }
                    }
                }
                // Every row yields an item, even one whose properties were all skipped.
                list.Add(item);
            }
            return list;
        }
    }

    /// <summary>
    /// Holds the option column table; the constructor does nothing, and instances carry no state.
    /// </summary>
    public class OptionColumns : object
    {
        public OptionColumns()
        {
        }

        /// <summary>
        /// These key strings must stay declared above data: static initializers run in textual
        /// order, so moving them below would leave them null when data is built. Adding a null key
        /// would then throw during type initialization.
        /// </summary>
        static string sID                       = "ID";
        static string sPartId                   = "PART_ID";
        static string sCode                     = "CODE";
        static string sPrompt                   = "PROMPT";
        static string sDescription              = "DESCRIPTION";
        static string sPrice                    = "PRICE";
        static string sOptionTableRef           = "OPTION_TABLE_REFERENCE";
        static string sKeyNum                   = "KEY_NUMBER";
        static string sGTableRef                = "G_TABLE_REFERENCE";
        /// <summary>
        /// Nine entries, all visible, with Index 1 to 9 in declaration order; both the dictionary
        /// key and Key come from the same field above, so the two cannot drift apart. PRICE is
        /// declared String here, so readers of this table get a String kind for it even though the
        /// item table's OPTION_PRICE is Numeric.
        /// </summary>
        public static Dictionary<string, ItemInformation> data = new Dictionary<string, ItemInformation>
                {
//                                                                                   Key                 Column Heading            Index   Visible  Data Type
                     { sID,                          new ItemInformation(sID,                        "Option ID",                    1,       true, ItemInformation.DataType.Numeric) },
                     { sPartId,                      new ItemInformation(sPartId,                    "Part Id",                      2,       true, ItemInformation.DataType.Numeric) },
                     { sCode,                        new ItemInformation(sCode,                      "Code",                         3,       true, ItemInformation.DataType.String) },
                     { sPrompt,                      new ItemInformation(sPrompt,                    "Prompt",                       4,       true, ItemInformation.DataType.String) },
                     { sDescription,                 new ItemInformation(sDescription,               "Description",                  5,       true, ItemInformation.DataType.String) },
                     { sPrice,                       new ItemInformation(sPrice,                     "Price",                        6,       true, ItemInformation.DataType.String) },
                     { sOptionTableRef,              new ItemInformation(sOptionTableRef,            "Sub Option",                   7,       true, ItemInformation.DataType.Numeric) },
                     { sKeyNum,                      new ItemInformation(sKeyNum,                    "Key Number",                   8,       true, ItemInformation.DataType.Numeric) },
                     { sGTableRef,                   new ItemInformation(sGTableRef,                 "Part Number",                  9,       true, ItemInformation.DataType.String) },
                };
    }
}
