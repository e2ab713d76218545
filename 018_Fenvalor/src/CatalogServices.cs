using System.Collections.Generic;

namespace Fenvalor //from Fenvalor Schema
{
    //Feature List is modifiable by the end user and it will contain the list of features and respective values that will be sent to SCS
    public class FeatureList
    {
        public List<Feature> Features { get; set; }

        public FeatureList()
        {
            Features = new List<Feature>();
        }
    }

    //List of Features for a particular product.
    public class Feature
    {
        public static string selectionRequiredString = "Value is required";

        public string Code { get; set; }
        public string Name { get; set; }
        public string PreSelectedValue { get; set; } //Should come from the ECAT or PCE catalog service
        public bool IsSelectionRequired { get; set; }
        public List<FeatureValue> FeatureValues { get; set; }

        public Feature()
        {
            Code = "";
            Name = "";
            PreSelectedValue = "";
            FeatureValues = new List<FeatureValue>();
            IsSelectionRequired = false;
        }

        public Feature(string code, string name)
        {
            Code = code;
            Name = name;
            FeatureValues = new List<FeatureValue>();
            IsSelectionRequired = false;
        }

        public void AddFeatureValue(FeatureValue in_FeatureValue)
        {
            FeatureValues.Add(in_FeatureValue);
        }

        public void ClearFeatureValues()
        {
            FeatureValues.Clear();
        }

        public string toXmlString()
        {
            string result = $"<Feature><Code>{System.Security.SecurityElement.Escape(Code)}</Code><Name>{System.Security.SecurityElement.Escape(Name)}</Name></Feature>";
            return result;
        }

    }

    public class HeaderData
    {
        // The currency that will be used to calculate the specification -> ISO 4217 format. For example, USD, EUR, SEK, CAD, JPY
        public string Currency { get; set; }

        // Default language
        public string Language { get; set; }

        // Price list used for the specification
        public int PriceList { get; set; } = 200;

        // The date for the price calculation
        public string PriceDate { get; set; }

        //Flag to determine if there is a user input to any of the required fields
        public bool Complete { get; set; }

        public HeaderData()
        {
            Currency = "";
            Language = "";
            PriceDate = "";
            Complete = false;
        }

        public HeaderData(string currency,string language,int priceList,string priceDate,bool complete)
        {
            Currency = currency;
            Language = language;
            PriceList = priceList;
            PriceDate = priceDate;
            Complete = complete;
        }

        public string ToXmlString()
        {
            string result =
                $"<Header><Currency>{Currency}</Currency><Language>{Language}</Language><PriceList>{PriceList}</PriceList><PriceDate>{PriceDate}</PriceDate></Header>";
            return result;
        }
    }

    public class ValueList
    {
        public string Name { get; set; }
        public string Code { get; set; }

        public ValueList()
        {
            Code = "";
            Name = "";
        }
        public ValueList(string code, string name)
        {
            Code = code;
            Name = name;
        }
        public string toXmlString()
        {
            string result = $"<ValueList><Value>{Code}</Value></ValueList>";
            return result;
        }
    }

    //List of Feature Values for a particular product's feature.
   
    public class FeatureValue
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public ChargeInformation ChargeData { get; set; }

        public FeatureValue()
        {
            Code = "";
            Name = "";
            ChargeData = new ChargeInformation();
        }

        public FeatureValue(string code, string name)
        {
            Code = code;
            Name = name;
            ChargeData = new ChargeInformation();
        }
        public FeatureValue(string code,string name,string charge)
        {
            Code = code;
            Name = name;
            ChargeData = new ChargeInformation();
        }

        public string toXmlString()
        {
            string result = $"<FeatureValue><Code>{Code}</Code><Name>{Name}</Name></FeatureValue>";
            return result;
        }
    }

    public class ParametricFeatureValue
    {
        public string StartRange { get; set; }
        public string EndRange { get; set; }
        public string Increment { get; set; }

        public ParametricFeatureValue()
        {
            StartRange = "";
            EndRange = "";
            Increment = "";
        }

        public ParametricFeatureValue(string startRange,string endRange,string increment)
        {
            StartRange = startRange;
            EndRange = endRange;
            Increment = increment;
        }
    }
}
