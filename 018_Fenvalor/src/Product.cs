using System;
using System.Collections.Generic;

namespace Fenvalor
{
    public class Product
    {
        public string Name { get; set; }
        
        public string Description { get; set; }
        
        public string Code { get; set; }
        
        public string Configuration { get; set; }
        
        public List<String> PriceInfoList { get; set; }

        public List<String> FeatureList { get; set; }

        public Product()
        {
            Name = "";
            Description = "";
            Code = "";
            Configuration = "";
            PriceInfoList = new List<string>();
            FeatureList = new List<string>();
        }
    }
}
