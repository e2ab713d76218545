/*
 * Plain data holder for a part: enterprise, part number, catalog code, DXF and image files, and a
 * 3D flag.
 */
#region

using PartPreview;

#endregion

namespace PartPreview
{
    public class MyModel
    {
        public string Enterprise { get; set; }
        public string PartNumber { get; set; }
        public string CatalogCode { get; set; }
        public string DXFFile { get; set; }
        public bool Is3D { get; set; }
        public string ImageFile { get; set; }
    }
}
