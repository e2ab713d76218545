namespace Fenvalor
{
    // One catalog entry of CatalogActiveList.xml, as CatalogList reads and rewrites it.
    public class CatalogData
    {
        public string Restricted { get; set; }
        public string FenvalorRegion { get; set; }
        public string DistributionRegion { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Version { get; set; }
        public string Code { get; set; }
        public string VendorCode { get; set; }
        public string VendorName { get; set; }
        public string PublishDate { get; set; }
        public string UpdateDate { get; set; }
        public string Status { get; set; }
        public string OrderType { get; set; }

        public CatalogData()
        {
            Restricted = "";
            FenvalorRegion = "";
            DistributionRegion = "";
            Name = "";
            Description = "";
            Type = "";
            Version = "";
            Code = "";
            VendorCode = "";
            VendorName = "";
            PublishDate = "";
            UpdateDate = "";
            Status = "";
            OrderType = "";
        }
    }
}
