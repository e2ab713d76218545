/*
 * Defines plain data records for catalogs, parts, part options, option groups, multi-graphic
 * drawings, tags, layers and materials, and errors, plus a double-buffered grid view. A
 * PartInformation owns a list of PartOptions. Each PartOptions carries its own swatch ImageData
 * and a MultiGraphicInformation. An AvailableOptionCollection holds OptionGroupCollection entries,
 * and each of those holds its own list of PartOptions. The parameterless constructors set fixed
 * defaults, and isEmpty and SwatchAvailable later test for some of these values. When a copy
 * constructor copies a list or object member, it copies only the reference, so the copy shares
 * that member with its source unless DeepCopy is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    /// <summary>
    /// [Serializable] lets the runtime's formatters serialize this type. Every field is a number or
    /// a string, so nothing else needs to be serializable.
    /// </summary>
    [Serializable]
    public class CatalogInformation
        {
        private ulong m_ID;
        private string m_Code;
        private string m_Version;
        /// <summary>
        /// Start and end dates are kept as text and never parsed or checked here, so any string is
        /// accepted, including the "NO DATE" placeholder.
        /// </summary>
        private string m_StartDate;
        private string m_EndDate;
        private string m_Manufacturer;
        private string m_Name;
        private string m_Description;
        private string m_TocPath;
        private string m_Notes;
        /// <summary>
        /// ProgramId is a signed long while ID is an unsigned ulong, so moving a value between them
        /// needs an explicit cast and can change its sign.
        /// </summary>
        private long   m_ProgramId;
        private string m_CatType;

        /// <summary>
        /// Text fields start as "NO ..." placeholder strings instead of empty strings, so an
        /// unfilled record still shows readable text and no getter returns null.
        /// </summary>
        public CatalogInformation()
            {
            m_ID             = 0;
            m_Code           = "NO CODE";
            m_Name           = "NO NAME";
            m_Version        = "NO VERSION";
            m_StartDate      = "NO DATE";
            m_EndDate        = "NO DATE";
            m_Manufacturer   = "NO MFG";
            m_Description    = "NO DESCRIPTION";
            m_TocPath        = "NO PATH";
            m_Notes          = "NO NOTES";
            m_ProgramId      = 0;
            m_CatType        = "NO TYPE";
            }
        /// <summary>
        /// Copies through the public properties. A null argument throws NullReferenceException on
        /// the first read. Because every member is a string or a number, the new record shares
        /// nothing changeable with its source.
        /// </summary>
        public CatalogInformation (CatalogInformation in_CatInfo)
            {
            ID             = in_CatInfo.ID;
            Code           = in_CatInfo.Code;
            Name           = in_CatInfo.Name;
            Version        = in_CatInfo.Version;
            StartDate      = in_CatInfo.StartDate;
            EndDate        = in_CatInfo.EndDate;
            Manufacturer   = in_CatInfo.Manufacturer;
            Description    = in_CatInfo.Description;
            TOCPath        = in_CatInfo.TOCPath;
            Notes          = in_CatInfo.Notes;
            ProgramId      = in_CatInfo.ProgramId;
            CatType        = in_CatInfo.CatType;
            }
        public ulong ID
            {
            get { return m_ID; }
            set { m_ID = value; }
            }
        public string Code
            {
            get { return m_Code; }
            set { m_Code = value; }
            }
        public string Version
            {
            get { return m_Version; }
            set { m_Version = value; }
            }
        public string StartDate
            {
            get { return m_StartDate; }
            set { m_StartDate = value; }
            }
        public string EndDate
            {
            get { return m_EndDate; }
            set { m_EndDate = value; }
            }
        public string Manufacturer
            {
            get { return m_Manufacturer; }
            set { m_Manufacturer = value; }
            }
        public string Name
            {
            get { return m_Name; }
            set { m_Name = value; }
            }
        public string Description
            {
            get { return m_Description; }
            set { m_Description = value; }
            }
        /// <summary>
        /// The property is named TOCPath, but its backing field is m_TocPath.
        /// </summary>
        public string TOCPath
            {
            get { return m_TocPath; }
            set { m_TocPath = value; }
            }
        public string Notes
            {
            get { return m_Notes; }
            set { m_Notes = value; }
            }
        public long ProgramId
            {
            get { return m_ProgramId; }
            set { m_ProgramId = value; }
            }
        public string CatType
            {
            get { return m_CatType; }
            set { m_CatType = value; }
            }
        }
    /// <summary>
    /// Serializable record for one part, with its options, media files, image, drawing names and
    /// pricing. Most measurements, such as weight and dimensions, are stored as strings rather than
    /// numbers.
    /// </summary>
    [Serializable]
    public class PartInformation
        {
        private ulong     m_ID;
        private ulong     m_CatalogID;
        private double    m_Quantity;
        private string    m_Name;
        private string    m_Description;
        private double    m_BasePrice;
        private double    m_ListPrice;
        /// <summary>
        /// Price zone starts at 1, while the other numeric fields start at 0.
        /// </summary>
        private int       m_priceZone;
        private string    m_priceZoneDescription;
        /// <summary>
        /// Options chosen for this part. ClearOptions, RemoveLastOption and DeepCopy act on this
        /// list directly.
        /// </summary>
        private List<PartOptions> m_PartOptions;
        private int       m_optionsComplete;
        private string    m_optionGroupList;
        private int       m_partType;
        private string    m_vendorCode;
        private string    m_genericCode;
        private string    m_weight;
        private string    m_volume;
        private string    m_height;
        private string    m_width;
        private string    m_depth;
        private string    m_dimensions;
        private string    m_packageCount;
        private string    m_lockCount;
        private string    m_customerTag;
        private string    m_defaultHeight;
        private string    m_installHeight;
        /// <summary>
        /// Media file names. ClearMediaFiles empties this list in place, and DeepCopy gives the
        /// clone a new list.
        /// </summary>
        private List<string> m_mediaFiles;
        private string    m_packageType;
        private ImageData m_imageData;
        private string    m_dwg2D;
        private string    m_dwg3D;
        private string    m_aon;
        private string    m_pon;
        private string    m_pod;
        private string    m_qt;
        private string    m_it;
        private string    m_t;
        private string    m_dh;
        private string    m_conn;
        private string    m_tempDXFFile;
        private int       m_priceLine;
        private int       m_reoption;
        private int       m_regenImage;
        /// <summary>
        /// Starts as true, unlike the other flags, which are ints starting at 0.
        /// </summary>
        private bool      m_updateDescription;
        private long      m_priceList;
        private string    m_note;

        /// <summary>
        /// Sets every string to "" and creates new empty lists and a new ImageData, so no getter
        /// returns null until a setter assigns null.
        /// </summary>
        public PartInformation()
            {
            m_ID                    = 0;
            m_CatalogID             = 0;
            m_Quantity              = 0;
            m_Name                  = "";
            m_Description           = "";
            m_ListPrice             = 0;
            m_BasePrice             = 0;
            m_priceZone             = 1;
            m_priceZoneDescription  = "";
            m_PartOptions           = new List<PartOptions>();
            m_optionsComplete       = 0;
            m_optionGroupList       = "";
            m_partType              = 0;
            m_vendorCode            = "";
            m_genericCode           = "";
            m_weight                = "";
            m_volume                = "";
            m_height                = "";
            m_width                 = "";
            m_depth                 = "";
            m_dimensions            = "";
            m_packageCount          = "";
            m_lockCount             = "";
            m_customerTag           = "";
            m_defaultHeight         = "";
            m_installHeight         = "";
            m_mediaFiles            = new List<string>();
            m_packageType           = "";
            m_imageData             = new ImageData();
            m_dwg2D                 = "";
            m_dwg3D                 = "";
            m_aon                   = "";
            m_pon                   = "";
            m_pod                   = "";
            m_qt                    = "";
            m_it                    = "";
            m_t                     = "";
            m_dh                    = "";
            m_conn                  = "";
            m_tempDXFFile           = "";
            m_priceLine             = 0;
            m_reoption              = 0;
            m_regenImage            = 0;
            m_updateDescription     = true;
            m_priceList             = 0;
            m_note                  = "";
            }
        /// <summary>
        /// The argument is read through its properties, except for four fields read directly, which
        /// is allowed because they belong to the same class. PartOptions, MediaFiles and
        /// ImageInformation are reference copies. For example, adding an option to the copy's list
        /// also adds it to the source's list. Use DeepCopy when the two must change independently.
        /// </summary>
        public PartInformation (PartInformation in_partinfo)
            {
            m_ID                   = in_partinfo.ID;
            m_CatalogID            = in_partinfo.CatalogId;
            m_Quantity             = in_partinfo.Quantity;
            m_Name                 = in_partinfo.Name;
            m_Description          = in_partinfo.Description;
            m_BasePrice            = in_partinfo.BasePrice;
            m_ListPrice            = in_partinfo.ListPrice;
            m_priceZone            = in_partinfo.PriceZone;
            // Read from the private field instead of the PriceZoneDescription property, which
            // gives the same value.
            m_priceZoneDescription = in_partinfo.m_priceZoneDescription;
            m_PartOptions          = in_partinfo.PartOptions;
            m_optionsComplete      = in_partinfo.OptionsComplete;
            m_optionGroupList      = in_partinfo.OptionGroups;
            m_partType             = in_partinfo.PartType;
            m_vendorCode           = in_partinfo.VendorCode;
            m_genericCode          = in_partinfo.GenericCode;
            m_weight               = in_partinfo.Weight;
            m_volume               = in_partinfo.Volume;
            m_height               = in_partinfo.Height;
            m_width                = in_partinfo.Width;
            m_depth                = in_partinfo.Depth;
            m_dimensions           = in_partinfo.Dimensions;
            m_packageCount         = in_partinfo.PackageCount;
            m_lockCount            = in_partinfo.LockCount;
            m_customerTag          = in_partinfo.CustomerTag;
            m_defaultHeight        = in_partinfo.DefaultHeight;
            m_installHeight        = in_partinfo.InstallHeight;
            m_mediaFiles           = in_partinfo.MediaFiles;
            m_packageType          = in_partinfo.PackageType;
            m_imageData            = in_partinfo.ImageInformation;
            m_dwg2D                = in_partinfo.Drawing2D;
            m_dwg3D                = in_partinfo.Drawing3D;
            m_aon                  = in_partinfo.AON;
            m_pon                  = in_partinfo.PON;
            m_pod                  = in_partinfo.POD;
            m_qt                   = in_partinfo.QT;
            m_it                   = in_partinfo.IT;
            m_t                    = in_partinfo.T;
            m_dh                   = in_partinfo.DH;
            m_conn                 = in_partinfo.CONN;
            m_tempDXFFile          = in_partinfo.DXFFile;
            m_priceLine            = in_partinfo.PriceLine;
            m_reoption             = in_partinfo.Reoption;
            m_regenImage           = in_partinfo.m_regenImage;
            m_updateDescription    = in_partinfo.m_updateDescription;
            m_priceList            = in_partinfo.m_priceList;
            m_note                 = in_partinfo.m_note;
            }
        public ulong ID
            {
            get { return m_ID; }
            set { m_ID = value; }
            }
        public ulong CatalogId
            {
            get { return m_CatalogID; }
            set { m_CatalogID = value; }
            }
        public double Quantity
            {
            get { return m_Quantity; }
            set { m_Quantity = value; }
            }
        public string Name
            {
            get { return m_Name; }
            set { m_Name = value; }
            }
        public string Description
            {
            get { return m_Description; }
            set { m_Description = value; }
            }
        public double BasePrice
            {
            get { return m_BasePrice; }
            set { m_BasePrice = value; }
            }
        public double ListPrice
            {
            get { return m_ListPrice; }
            set { m_ListPrice = value; }
            }
        public int PriceZone
            {
            get { return m_priceZone; }
            set { m_priceZone = value; }
            }
        public string PriceZoneDescription
            {
            get { return m_priceZoneDescription; }
            set { m_priceZoneDescription = value; }
            }
        /// <summary>
        /// The setter accepts null. After that, ClearOptions and RemoveLastOption throw
        /// NullReferenceException, while DeepCopy checks for null and gives the clone an empty
        /// list.
        /// </summary>
        public List<PartOptions> PartOptions
            {
            get { return m_PartOptions; }
            set { m_PartOptions = value; }
            }
        public int OptionsComplete
            {
            get { return m_optionsComplete; }
            set { m_optionsComplete = value; }
            }
        public int PartType
            {
            get { return m_partType; }
            set { m_partType = value; }
            }
        public string OptionGroups
            {
            get { return m_optionGroupList; }
            set { m_optionGroupList = value; }
            }
        public string VendorCode
            {
            get { return m_vendorCode; }
            set { m_vendorCode = value; }
            }
        public string GenericCode
            {
            get { return m_genericCode; }
            set { m_genericCode = value; }
            }
        public string Weight
            {
            get { return m_weight; }
            set { m_weight = value; }
            }
        public string Volume
            {
            get { return m_volume; }
            set { m_volume = value; }
            }
        public string Height
            {
            get { return m_height; }
            set { m_height = value; }
            }
        public string Width
            {
            get { return m_width; }
            set { m_width = value; }
            }
        public string Depth
            {
            get { return m_depth; }
            set { m_depth = value; }
            }
        public string Dimensions
            {
            get { return m_dimensions; }
            set { m_dimensions = value; }
            }
        public string PackageCount
            {
            get { return m_packageCount; }
            set { m_packageCount = value; }
            }
        public string LockCount
            {
            get { return m_lockCount; }
            set { m_lockCount = value; }
            }
        public string CustomerTag
            {
            get { return m_customerTag; }
            set { m_customerTag = value; }
            }
        public string DefaultHeight
            {
            get { return m_defaultHeight; }
            set { m_defaultHeight = value; }
            }
        public string InstallHeight
            {
            get { return m_installHeight; }
            set { m_installHeight = value; }
            }
        public List<string> MediaFiles
            {
            get { return m_mediaFiles; }
            set { m_mediaFiles = value; }
            }
        public string PackageType
            {
            get { return m_packageType; }
            set { m_packageType = value; }
            }
        /// <summary>
        /// Exposes the m_imageData field under the name ImageInformation. Both the copy constructor
        /// and ShallowClone share this object between copies.
        /// </summary>
        public ImageData ImageInformation
            {
            get { return m_imageData; }
            set { m_imageData = value; }
            }
        public string Drawing2D
            {
            get { return m_dwg2D; }
            set { m_dwg2D = value; }
            }
        public string Drawing3D
            {
            get { return m_dwg3D; }
            set { m_dwg3D = value; }
            }
        public string AON
            {
            get { return m_aon; }
            set { m_aon = value; }
            }
        public string PON
            {
            get { return m_pon; }
            set { m_pon = value; }
            }
        public string POD
            {
            get { return m_pod; }
            set { m_pod = value; }
            }
        public string QT
            {
            get { return m_qt; }
            set { m_qt = value; }
            }
        public string IT
            {
            get { return m_it; }
            set { m_it = value; }
            }
        public string T
            {
            get { return m_t; }
            set { m_t = value; }
            }
        public string DH
            {
            get { return m_dh; }
            set { m_dh = value; }
            }
        public string CONN
            {
            get { return m_conn; }
            set { m_conn = value; }
            }
        public int PriceLine
            {
            get { return m_priceLine; }
            set { m_priceLine = value; }
            }
        /// <summary>
        /// RegenerateImage exposes m_regenImage as an int, not a bool, like OptionsComplete,
        /// PriceLine and Reoption.
        /// </summary>
        public int RegenerateImage
            {
            get { return m_regenImage; }
            set { m_regenImage = value; }
            }
        public int Reoption
            {
            get { return m_reoption; }
            set { m_reoption = value; }
            }
        public string DXFFile
            {
            get { return m_tempDXFFile; }
            set { m_tempDXFFile = value; }
            }
        /// <summary>
        /// Empties the existing list in place. Any PartInformation that shares this list through
        /// the copy constructor or ShallowClone sees it empty as well.
        /// </summary>
        public void ClearOptions()
            {
            m_PartOptions.Clear();
            }
        /// <summary>
        /// Empties the shared media list in place, with the same sharing effect as ClearOptions.
        /// </summary>
        public void ClearMediaFiles()
            {
            m_mediaFiles.Clear();
            }
        /// <summary>
        /// Does nothing when the list is empty. With three options, it removes the one at index 2.
        /// </summary>
        public void RemoveLastOption()
            {
            if (m_PartOptions.Count > 0)
                m_PartOptions.RemoveAt(m_PartOptions.Count - 1);
            }
        public bool UpdateDescription
            {
            get { return m_updateDescription; }
            set { m_updateDescription = value; }
            }
        /// <summary>
        /// MemberwiseClone copies every field value as is. The clone therefore shares the options
        /// list, the media list and the ImageData with this object, just as the copy constructor
        /// does.
        /// </summary>
        public PartInformation ShallowClone() 
            {
            return (PartInformation)this.MemberwiseClone(); 
            }
        /// <summary>
        /// Starts from a member-wise clone so that numbers and strings carry over, then gives the
        /// clone its own options list, media list and ImageData.
        /// </summary>
        public PartInformation DeepCopy()
            {
            PartInformation theClone = (PartInformation)MemberwiseClone();
            // With a fresh list, adding or removing options on the clone leaves this object's list
            // unchanged. The entries are still the same PartOptions objects, so editing an
            // option's Code through either part changes it for both.
            theClone.PartOptions = new List<PartOptions>();
            // A null options list here gives the clone an empty list instead of throwing.
            if (PartOptions != null)
                foreach(PartOptions partOpts in PartOptions)
                    theClone.PartOptions.Add(partOpts);
            // The List<string> constructor throws ArgumentNullException when MediaFiles is null,
            // unlike the null-checked options branch above.
            theClone.MediaFiles = new List<string>(MediaFiles);
            // The clone receives a new ImageData built from this part's ImageData, instead of a
            // shared reference.
            theClone.ImageInformation = new ImageData(ImageInformation);

            return theClone;
            }
        public long  PriceList
            {
            get { return m_priceList; }
            set { m_priceList = value; }
            }
        public string Note
            {
            get { return m_note; }
            set { m_note = value;}
            }
        }

    /// <summary>
    /// Holds a manufacturer code, a part number, five tags, an option code and one PartOptions. It
    /// has no [Serializable] attribute, and PartOption starts as null, so callers must check it
    /// before using it.
    /// </summary>
    public class StandardOptionData
        {
        /// <summary>
        /// entCode is exposed as ManufacturerCode, partNum as PartNumber, and opt_code as
        /// OptionCode.
        /// </summary>
        private string  entCode;
        private string  partNum;
        private string  tag_1;
        private string  tag_2;
        private string  tag_3;
        private string  tag_4;
        private string  tag_5;
        private string  opt_code;
        private PartOptions pOptData;

        public StandardOptionData()
            {
            entCode   = "";
            partNum   = "";
            tag_1     = "";
            tag_2     = "";
            tag_3     = "";
            tag_4     = "";
            tag_5     = "";
            opt_code  = "";
            pOptData  = null;
            }
        public string ManufacturerCode
            {
            get { return entCode; }
            set { entCode = value; }
            }
        public string PartNumber
            {
            get { return partNum; }
            set { partNum = value; }
            }
        public string Tag1
            {
            get { return tag_1; }
            set { tag_1 = value; }
            }
        public string Tag2
            {
            get { return tag_2; }
            set { tag_2 = value; }
            }
        public string Tag3
            {
            get { return tag_3; }
            set { tag_3 = value; }
            }
        public string Tag4
            {
            get { return tag_4; }
            set { tag_4 = value; }
            }
        public string Tag5
            {
            get { return tag_5; }
            set { tag_5 = value; }
            }
        public string OptionCode
            {
            get { return opt_code; }
            set { opt_code = value; }
            }
        public PartOptions PartOption
            {
            get { return pOptData; }
            set { pOptData = value; }
            }
        }

    /// <summary>
    /// Holds option groups for one enterprise, catalog and part number. GroupCollection starts as
    /// an empty list and becomes null only if a setter assigns null.
    /// </summary>
    public class AvailableOptionCollection
        {
        private string                          entCode;
        /// <summary>
        /// Both the enterprise and catalog IDs are ulong and start at 0, while their codes start as
        /// empty strings.
        /// </summary>
        private ulong                           entId;
        private ulong                           cat_id;
        private string                          catCode;
        private string                          partNum;
        private List<OptionGroupCollection>     m_optGrpCollection;

        public AvailableOptionCollection()
            {
            entCode     = "";
            entId       = 0;
            cat_id      = 0;
            catCode     = "";
            partNum     = "";
            m_optGrpCollection = new List<OptionGroupCollection>();
            }

        public string EnterpriseCode
            {
            get { return entCode; }
            set { entCode = value; }
            }
        public ulong EnterpriseId
            {
            get { return entId; }
            set { entId = value; }
            }
        public string CatalogCode
            {
            get { return catCode; }
            set { catCode = value; }
            }
        public string PartNumber
            {
            get { return partNum; }
            set { partNum = value; }
            }
        public ulong CatalogId
            {
            get { return cat_id; }
            set { cat_id = value; }
            }
        public List<OptionGroupCollection> GroupCollection
            {
            get { return m_optGrpCollection; }
            set { m_optGrpCollection = value; }
            }
        }
    /// <summary>
    /// One option group: a group number, a prompt, the PartOptions offered in it, and a creation
    /// time.
    /// </summary>
    public class OptionGroupCollection
        {
        private string              PO;
        private string              OG;  //= Prompt
        private List<PartOptions>   availableOptions;
        /// <summary>
        /// Set to the local DateTime.Now when the object is built. Changing OptionList does not
        /// update it; only the TimeStamp setter does.
        /// </summary>
        private DateTime            timeStamp;

        public OptionGroupCollection()
            {
            PO                  = "";
            OG                  = "";
            availableOptions    = new List<PartOptions>();
            timeStamp           = DateTime.Now;
            }

        /// <summary>
        /// Prompt and GroupPrompt both read and write OG, so setting either one changes what the
        /// other returns.
        /// </summary>
        public string Prompt
            {
            get { return OG; }
            set { OG = value; }
            }
        /// <summary>
        /// GroupNumber is stored in the field PO.
        /// </summary>
        public string GroupNumber
            {
            get { return PO; }
            set { PO = value; }
            }
        public string GroupPrompt
            {
            get { return OG;}
            set { OG = value; }
            }
        public DateTime TimeStamp
            {
            get { return timeStamp; }
            set { timeStamp = value; }
            }
        public List<PartOptions> OptionList
            {
            get { return availableOptions; }
            set { availableOptions = value; }
            }
        }

    /// <summary>
    /// Two independent string lists. Nothing here ties the entry at index i in Layers to the entry
    /// at the same index in Materials, and the lists may differ in length.
    /// </summary>
    [Serializable]
    public class LayerMaterialInformation
        {
        private List<string>            m_layerList;
        private List<string>            m_materialList;

        public LayerMaterialInformation()
            {
            m_layerList    = new List<string>();
            m_materialList = new List<string>();
            }
        public List<string> Layers
            {
            get { return m_layerList; }
            set { m_layerList = value; }
            }
        public List<string> Materials
            {
            get { return m_materialList; }
            set { m_materialList = value; }
            }
        }

    /// <summary>
    /// Serializable drawing details for a part or an option: IDs, 2D and 3D drawing names with
    /// their offsets, a default flag, a type, and a list of string pairs.
    /// </summary>
    [Serializable]
    public class MultiGraphicInformation
        {
        private ulong                               m_id;
        private ulong                               m_cat_id;
        private string                              m_PartNumber;
        private string                              m_Mgtn;
        private string                              m_Mgtr;
        private string                              m_Mgri;
        private string                              m_Mgt;
        private string                              m_Mgv;
        private string                              m_DWG_2D;
        private string                              m_DWG_2D_OFFSET;
        private string                              m_DWG_3D;
        private string                              m_DWG_3D_OFFSET;
        private int                                 m_Default;
        private int                                 m_MgType;
        /// <summary>
        /// Each entry is a KeyValuePair of two strings. The pairs are values, but the list itself
        /// is shared by any copy made with the copy constructor.
        /// </summary>
        private List<KeyValuePair<string, string>>  m_partsListForBuildUp;

        public MultiGraphicInformation()
            {
            m_id                    = 0;
            m_cat_id                = 0;
            m_PartNumber            = "";
            m_Mgtn                  = "";
            m_Mgtr                  = "";
            m_Mgri                  = "";
            m_Mgt                   = "";
            m_Mgv                   = "";
            m_DWG_2D                = "";
            m_DWG_2D_OFFSET         = "";
            m_DWG_3D                = "";
            m_DWG_3D_OFFSET         = "";
            m_Default               = 0;
            m_MgType                = 0;
            m_partsListForBuildUp   = new List<KeyValuePair<string, string>>();
            }
        /// <summary>
        /// Returns true only when both IDs are 0 and MGT, MGV, Drawing2D and Drawing3D are all
        /// exactly "". A newly constructed object returns true, and setting only PartNumber or MGTN
        /// keeps it true. A null string in any of the four checked fields makes the result false,
        /// because null is not equal to "".
        /// </summary>
        public bool isEmpty()
            {
            bool bRetVal = false;
            bRetVal = (m_id == 0 && m_cat_id == 0 && m_Mgt == "" && m_Mgv == "" && m_DWG_2D == "" && m_DWG_3D == "");
            return bRetVal;
            }
        /// <summary>
        /// Copies the scalar and string members. m_partsListForBuildUp is the source's list object,
        /// so changes to the parts listing show in both records.
        /// </summary>
        public MultiGraphicInformation (MultiGraphicInformation in_MGInfo)
            {
            m_id                    = in_MGInfo.ID;
            m_cat_id                = in_MGInfo.CatID;
            m_PartNumber            = in_MGInfo.PartNumber;
            m_Mgtn                  = in_MGInfo.MGTN;
            // Read from the field directly instead of through MGTR, which gives the same value.
            m_Mgtr                  = in_MGInfo.m_Mgtr;
            m_Mgri                  = in_MGInfo.MGRI;
            m_Mgt                   = in_MGInfo.MGT;
            m_Mgv                   = in_MGInfo.MGV;
            m_DWG_2D                = in_MGInfo.Drawing2D;
            m_DWG_2D_OFFSET         = in_MGInfo.Drawing2DOffset;
            m_DWG_3D                = in_MGInfo.Drawing3D;
            m_DWG_3D_OFFSET         = in_MGInfo.Drawing3DOffset;
            m_Default               = in_MGInfo.Default;
            m_MgType                = in_MGInfo.MGType;
            m_partsListForBuildUp   = in_MGInfo.m_partsListForBuildUp;
            }
        public ulong ID
            {
            get { return m_id; }
            set { m_id = value; }
            }
        public ulong CatID
            {
            get { return m_cat_id; }
            set { m_cat_id = value; }
            }
        public string PartNumber
            {
            get { return m_PartNumber; }
            set { m_PartNumber = value; }
            }
        public string MGTN
            {
            get { return m_Mgtn; }
            set { m_Mgtn = value; }
            }
        public string MGTR
            {
            get { return m_Mgtr; }
            set { m_Mgtr = value; }
            }
        public string MGRI
            {
            get { return m_Mgri; }
            set { m_Mgri = value; }
            }
        public string MGT
            {
            get { return m_Mgt; }
            set { m_Mgt = value; }
            }
        public string MGV
            {
            get { return m_Mgv; }
            set { m_Mgv = value; }
            }
        public string Drawing2D
            {
            get { return m_DWG_2D; }
            set { m_DWG_2D = value; }
            }
        public string Drawing2DOffset
            {
            get { return m_DWG_2D_OFFSET; }
            set { m_DWG_2D_OFFSET = value; }
            }
        public string Drawing3D
            {
            get { return m_DWG_3D; }
            set { m_DWG_3D = value; }
            }
        public string Drawing3DOffset
            {
            get { return m_DWG_3D_OFFSET; }
            set { m_DWG_3D_OFFSET = value; }
            }
        public int Default
            {
            get { return m_Default; }
            set { m_Default = value; }
            }
        public int MGType
            {
            get { return m_MgType; }
            set { m_MgType = value; }
            }
        public List<KeyValuePair<string, string>> MultiGraphicPartsListing
            {
            get { return m_partsListForBuildUp; }
            set { m_partsListForBuildUp = value; }
            }
        }
    /// <summary>
    /// Five free-text tags, each starting as "".
    /// </summary>
    [Serializable]
    public class TagInformation
        {
        private string tag1;
        private string tag2;
        private string tag3;
        private string tag4;
        private string tag5;

        public TagInformation()
            {
            tag1 = "";
            tag2 = "";
            tag3 = "";
            tag4 = "";
            tag5 = "";
            }
        /// <summary>
        /// Reads the private fields of the argument directly. Since all five are strings, the copy
        /// is independent, and a null argument throws NullReferenceException.
        /// </summary>
        public TagInformation(TagInformation in_taginfo)
            {
            tag1 = in_taginfo.tag1;
            tag2 = in_taginfo.tag2;
            tag3 = in_taginfo.tag3;
            tag4 = in_taginfo.tag4;
            tag5 = in_taginfo.tag5;
            }
        public string Tag1
            {
            get { return tag1; }
            set { tag1 = value; }
            }
        public string Tag2
            {
            get { return tag2; }
            set { tag2 = value; }
            }
        public string Tag3
            {
            get { return tag3; }
            set { tag3 = value; }
            }
        public string Tag4
            {
            get { return tag4; }
            set { tag4 = value; }
            }
        public string Tag5
            {
            get { return tag5; }
            set { tag5 = value; }
            }
        }
    /// <summary>
    /// One selectable option of a part, stored in short-named fields and exposed through
    /// descriptive properties. It also carries a swatch image and its own multi-graphic drawing
    /// details.
    /// </summary>
    [Serializable]
    public class PartOptions
    {
    private ulong   id;
    private ulong   cat_id;
    private string  OG;  //= Prompt
    private string  ON;
    private string  OD;
    /// <summary>
    /// The price is kept as text, with a default of "0.00", so callers must parse it before doing
    /// arithmetic.
    /// </summary>
    private string  OL;  //= Price
    private string  PO;
    private string  SO;
    private ImageData swatchData;
    private string  m_material;
    private string  m_layer;
    /// <summary>
    /// Rotation is text as well, with a default of "0".
    /// </summary>
    private string  m_materialRotation;
    private string  m_optText;
    private string m_mgt;
    private string m_mgv;
    private MultiGraphicInformation m_DrawingInformation;

    /// <summary>
    /// The defaults "??" for the code and "INCOMPLETE" for the description are the values that
    /// isEmpty looks for.
    /// </summary>
    public PartOptions()
        {
        id          = 0;
        cat_id      = 0;
        OG          = "NOT DEFINED";
        ON          = "??";
        OD          = "INCOMPLETE";
        OL          = "0.00";
        PO          = "NOT DEFINED";
        SO          = "NOT DEFINED";
        m_material  = "";
        m_layer     = "";
        m_materialRotation = "0";
        swatchData  = new ImageData();
        m_optText = "";
        m_mgt = "";
        m_mgv = "";
        m_DrawingInformation = new MultiGraphicInformation();
        }
    /// <summary>
    /// True only when both IDs are 0 and the code and description still hold their constructor
    /// defaults. Prompt, price, material and layer are ignored. For example, a default object whose
    /// Code is set to "A1" returns false.
    /// </summary>
    public bool isEmpty()
        {
        bool returnValue = false;
        if ((id == 0 && cat_id == 0 && ON == "??" && OD == "INCOMPLETE"))
                {
                returnValue = true;
                }
        return returnValue;
        }
    /// <summary>
    /// The option ID and material rotation are read from the fields directly. swatchData and
    /// m_DrawingInformation are reference copies, so the new option shares its swatch and drawing
    /// details with the source.
    /// </summary>
    public PartOptions (PartOptions in_partOpts)
        {
        id                  = in_partOpts.id;
        cat_id              = in_partOpts.CatId;
        OG                  = in_partOpts.Prompt;
        ON                  = in_partOpts.Code;
        OD                  = in_partOpts.Description;
        OL                  = in_partOpts.Price;
        PO                  = in_partOpts.OptionGroup;
        SO                  = in_partOpts.SubOption;
        m_material          = in_partOpts.Material;
        m_layer             = in_partOpts.Layer;
        m_materialRotation  = in_partOpts.m_materialRotation;
        swatchData          = in_partOpts.SwatchData;
        m_optText           = in_partOpts.UserEnteredText;
        m_mgt               = in_partOpts.MGT;
        m_mgv               = in_partOpts.MGV;
        m_DrawingInformation = in_partOpts.m_DrawingInformation;
        }
    public string Prompt
        {
        get { return OG; }
        set { OG = value; }
        }
    public string Code
        {
        get { return ON; }
        set { ON = value; }
        }
    public string Description
        {
        get { return OD; }
        set { OD = value; }
        }
    public string Price
        {
        get { return OL; }
        set { OL = value; }
        }
    /// <summary>
    /// OptionGroup is stored in PO, and SubOption in SO. Both start as "NOT DEFINED".
    /// </summary>
    public string OptionGroup
        {
        get { return PO; }
        set { PO = value; }
        }
    public string SubOption
        {
        get { return SO; }
        set { SO = value; }
        }
    public ImageData SwatchData
        {
        get { return swatchData; }
        set { swatchData = value; }
        }
    /// <summary>
    /// Returns true for any image name other than the exact string "NO_SWATCH", including an empty
    /// name. A null swatchData throws NullReferenceException.
    /// </summary>
    public bool SwatchAvailable()
        {
        bool bRetVal = false;
        if (swatchData.ImageName != "NO_SWATCH")
                {
                bRetVal = true;
                }
        return bRetVal;
        }
    /// <summary>
    /// OptionID exposes the id field, which isEmpty and Equals both read.
    /// </summary>
    public ulong OptionID
        {
        get { return id; }
        set { id = value; }
        }
    public ulong CatId
        {
        get { return cat_id; }
        set { cat_id = value; }
        }
    public string Material
        {
        get { return m_material; }
        set { m_material = value; }
        }
    public string MaterialRotation
        {
        get { return m_materialRotation; }
        set { m_materialRotation = value; }
        }
    public string Layer
        {
        get { return m_layer; }
        set { m_layer = value; }
        }
    /// <summary>
    /// UserEnteredText starts as "" and is copied by the copy constructor along with the other
    /// text.
    /// </summary>
    public string UserEnteredText
        {
        get { return m_optText; }
        set { m_optText = value; }
        }
    public string MGT
        {
        get { return m_mgt; }
        set { m_mgt = value; }
        }
    public string MGV
        {
        get { return m_mgv; }
        set { m_mgv = value; }
        }
    public MultiGraphicInformation DrawingInformation
        {
        get { return m_DrawingInformation; }
        set { m_DrawingInformation = value; }
        }
        /// <summary>
        /// Two options are equal when their Code, Description and OptionID all match; prompt, price
        /// and the remaining fields are ignored. This overload does not override object.Equals or
        /// implement IEquatable, so List&lt;PartOptions&gt;.Contains, IndexOf and Remove still
        /// compare by reference. A null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(PartOptions other)
        {
            if (this.Code == other.Code && this.Description == other.Description && this.OptionID == other.OptionID) return true; else return false;
        }
    }
    /// <summary>
    /// Holds an error code and message, both as strings. There is no [Serializable] attribute.
    /// </summary>
    public class ErrorInformation
    {
    private string m_errorCode;
    private string m_errorMessage;

    /// <summary>
    /// Both parameters are optional and default to "", so new ErrorInformation() gives an empty
    /// code and message.
    /// </summary>
    public ErrorInformation(string in_code = "", string in_message = "")
        {
        m_errorCode     = in_code;
        m_errorMessage  = in_message;
        }
    /// <summary>
    /// Copies through the properties. Both values are strings, so the copy is independent of its
    /// source.
    /// </summary>
    public ErrorInformation(ErrorInformation in_ErrorInfo)
        {
        Code    = in_ErrorInfo.Code;
        Message = in_ErrorInfo.Message;
        }
    public string Code
        {
        get { return m_errorCode; }
        set { m_errorCode = value; }
        }
    public string Message
        {
        get { return m_errorMessage; }
        set { m_errorMessage = value; }
        }
    }
    /// <summary>
    /// Internal, so only code in this assembly can create it. It adds only painting styles to
    /// DataGridView.
    /// </summary>
    internal class OptimizedDataGridView : DataGridView
        {
        public OptimizedDataGridView()
            {
            this.DoubleBuffered = true; // Enable double buffering for smooth drawing
            // OptimizedDoubleBuffer draws into an off-screen buffer, and AllPaintingInWmPaint
            // skips the separate background-erase message, so each repaint reaches the screen in
            // one step.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // Applies the style bits that were just set, so the buffered painting takes effect for
            // this control.
            this.UpdateStyles();
            }
        }
    }
