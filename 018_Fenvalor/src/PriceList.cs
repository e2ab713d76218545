namespace Fenvalor
{
    public class PriceList
    {
        public string Region { get; set; }
        public string PriceListCode { get; set; }
        public string SAPPriceList { get; set; }
        public string SAPPriceGroup { get; set; }
        public string Currency { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public string SpecPriceZone { get; set;}
        public string Status {  get; set; }
        
        public PriceList()
        {
            Region = "";
            PriceListCode = "";
            SAPPriceList = "";
            SAPPriceGroup = "";
            Currency = "";
            BeginDate = "";
            EndDate = "";
            SpecPriceZone = "";
            Status = "";

        }
        public static string mapPriceZone(string PriceListCode)
        {
            string codeMapping = null;
            switch (PriceListCode)
            {
                case "204":
                case "SMS007":
                    codeMapping = "P1";
                    break;
                case "202":
                    codeMapping = "P2";
                    break;
                case "200":
                    codeMapping = "P3";
                    break;
                case "158":
                    codeMapping = "P4";
                    break;
                case "157":
                    codeMapping = "P5";
                    break;
                case "156":
                    codeMapping = "P6";
                    break;
                default:
                    break;
            }
            if (codeMapping != null) 
                return codeMapping;
            return "";    
        }
    }
}
