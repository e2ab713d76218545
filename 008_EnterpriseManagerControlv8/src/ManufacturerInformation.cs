/*
 * Two data holders. ImageData carries an image, its thumbnail, name, file path, list position and
 * enterprise ID. ManufactureInformation groups a manufacturer's ID, code and name with catalog,
 * part, layer/material, tag, swatch and error objects. Neither class does work beyond storing
 * values; the constructors and Reset only decide which members start filled and with what
 * placeholders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Pipes;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.Windows;
using System.Net.Http;

using C1.Win.SuperTooltip;
using C1.Win.FlexGrid;

using Mitavan.Lib;
using Mitavan.Lib.UI;

using Microsoft.Win32;


using System.Security.Cryptography;
using System.IO.Compression;

namespace EnterpriseManagerControl.v8
{
    public class ImageData
    {
        private Image m_image;
        private Image m_thumbNailImage;
        private string m_imageName;
        private string m_fullFilePath;
        private UInt64 m_EnterpriseID;
        private int m_listIndex;

        /// <summary>
        /// The defaults mark an unplaced image: ListIndex -1 and EnterpriseId 0, with null images
        /// and empty strings.
        /// </summary>
        public ImageData()
        {
            m_image = null;
            m_imageName = "";
            m_thumbNailImage = null;
            m_fullFilePath = "";
            m_listIndex = -1;
            m_EnterpriseID = 0;
        }

        /// <summary>
        /// Field-by-field copy in which the Image objects are shared, not cloned, so disposing an
        /// image through one instance affects the other.
        /// </summary>
        public ImageData(ImageData in_imgData)
        {
            m_image = in_imgData.m_image;
            m_imageName = in_imgData.ImageName;
            m_thumbNailImage = in_imgData.ThumbNailImage;
            m_fullFilePath = in_imgData.FilePath;
            m_listIndex = in_imgData.ListIndex;
            m_EnterpriseID = in_imgData.EnterpriseId;
        }

        public Image NormalImage
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public Image ThumbNailImage
        {
            get { return m_thumbNailImage; }
            set { m_thumbNailImage = value; }
        }

        public string ImageName
        {
            get { return m_imageName; }
            set { m_imageName = value; }
        }

        public string FilePath
        {
            get { return m_fullFilePath; }
            set { m_fullFilePath = value; }
        }

        public int ListIndex
        {
            get { return m_listIndex; }
            set { m_listIndex = value; }
        }

        public UInt64 EnterpriseId
        {
            get { return m_EnterpriseID; }
            set { m_EnterpriseID = value; }
        }
    }
    [System.Serializable]
    public class ManufactureInformation
    {
        private UInt64 m_ID;
        private string m_Code;
        private string m_Name;
        private CatalogInformation m_CatalogInfo;
        private PartInformation m_PartInformation;
        private LayerMaterialInformation m_layerMaterialList;
        private TagInformation m_tagInformation;

        /// <summary>
        /// The public field and the SwatchCollection property refer to the same dictionary, keyed
        /// by string; replacing it through either one is seen through both.
        /// </summary>
        public Dictionary<string, ImageData> m_swatchCollectionData;

        private ErrorInformation m_errorInfo;

        /// <summary>
        /// Fills in the placeholders "NO CODE" and "NO NAME" plus empty sub-objects, so a fresh
        /// record can be read without null checks.
        /// </summary>
        public ManufactureInformation()
        {
            m_ID = 0;
            m_Code = "NO CODE";
            m_Name = "NO NAME";
            m_CatalogInfo = new CatalogInformation();
            m_PartInformation = new PartInformation();
            m_layerMaterialList = new LayerMaterialInformation();
            m_tagInformation = new TagInformation();
            m_swatchCollectionData = new Dictionary<string, ImageData>();
            m_errorInfo = new ErrorInformation("", "");
        }

        /// <summary>
        /// Builds new sub-objects instead of clearing the old ones, so anything still holding the
        /// previous catalog, part or swatch objects keeps them unchanged.
        /// </summary>
        public void Reset()
        {
            m_ID = 0;
            m_Code = "NO CODE";
            m_Name = "NO NAME";
            m_CatalogInfo = new CatalogInformation();
            m_PartInformation = new PartInformation();
            m_layerMaterialList = new LayerMaterialInformation();
            m_tagInformation = new TagInformation();
            m_swatchCollectionData = new Dictionary<string, ImageData>();
            m_errorInfo = new ErrorInformation("", "");
        }
        /// <summary>
        /// Sets the manufacturer code, the catalog code and the part name from the arguments; ID
        /// and Name keep their defaults, 0 and "NO NAME".
        /// </summary>
        public ManufactureInformation(string in_mfgCode, string in_CatalogCode, string in_partNumber)
        {
            m_ID = 0;
            m_Code = in_mfgCode;
            m_Name = "NO NAME";
            m_CatalogInfo = new CatalogInformation();
            m_CatalogInfo.Code = in_CatalogCode;
            m_PartInformation = new PartInformation();
            m_PartInformation.Name = in_partNumber;
            m_layerMaterialList = new LayerMaterialInformation();
            m_tagInformation = new TagInformation();
            m_swatchCollectionData = new Dictionary<string, ImageData>();
            m_errorInfo = new ErrorInformation("", "");
        }

        /// <summary>
        /// Copies only ID, Code, Name and ErrorInformation. The catalog, part, layer/material, tag
        /// and swatch members stay null, and the ErrorInformation object is shared with the source.
        /// </summary>
        public ManufactureInformation(ManufactureInformation in_mfg)
        {
            ID = in_mfg.ID;
            Code = in_mfg.Code;
            Name = in_mfg.Name;
            ErrorInformation = in_mfg.ErrorInformation;
        }

        /// <summary>
        /// Swaps in a new empty ErrorInformation, so any record copied from this one keeps the old
        /// object.
        /// </summary>
        public void ClearErrorInformation()
        {
            ErrorInformation = new ErrorInformation("", "");
        }

        public UInt64 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public CatalogInformation CatalogInfo
        {
            get { return m_CatalogInfo; }
            set { m_CatalogInfo = value; }
        }

        public PartInformation PartInformation
        {
            get { return m_PartInformation; }
            set { m_PartInformation = value; }
        }

        public LayerMaterialInformation LayerandMaterialInformation
        {
            get { return m_layerMaterialList; }
            set { m_layerMaterialList = value; }
        }

        public TagInformation TagInformation
        {
            get { return m_tagInformation; }
            set { m_tagInformation = value; }
        }

        public Dictionary<string, ImageData> SwatchCollection
        {
            get { return m_swatchCollectionData; }
            set { m_swatchCollectionData = value; }
        }

        public ErrorInformation ErrorInformation
        {
            get { return m_errorInfo; }
            set { m_errorInfo = value; }
        }
    }
}
