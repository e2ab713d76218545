namespace StandardOptionsLibrary
{
    public enum SearchCriteria
    {
        PART_NUM, ENT_CODE, CAT_CODE, TAG1, TAG2, TAG3, TAG4, TAG5, OPTION_CODE, GENERAL_APPLICATION
    }

    /// <summary>
    /// This class is designed to store data regarding a single standard option table. This table outlines not only the 
    /// options but their descriptions and any tags.
    /// </summary>
    public class StandardOptionsTable
    {
        private string m_partNum;
        /// <summary>
        /// Gets or sets the part number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        public string PartNumber { get { return m_partNum; } set { m_partNum = value; } }


        private string m_entCode;
        /// <summary>
        /// Gets or sets the enterprise code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string EnterpriseCode { get { return m_entCode; } set { m_entCode = value; } }


        private string m_catCode;
        /// <summary>
        /// Gets or sets the catalog code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string CatalogCode { get { return m_catCode; } set { m_catCode = value; } }


        private string m_tag1;
        /// <summary>
        /// Gets or sets the tag1 data.
        /// </summary>
        /// <value>
        /// The tag1.
        /// </value>
        public string Tag1 { get { return m_tag1; } set { m_tag1 = value; } }

        private string m_tag2;
        /// <summary>
        /// Gets or sets the tag2 data.
        /// </summary>
        /// <value>
        /// The tag2.
        /// </value>
        public string Tag2 { get { return m_tag2; } set { m_tag2 = value; } }

        private string m_tag3;
        /// <summary>
        /// Gets or sets the tag3 data.
        /// </summary>
        /// <value>
        /// The tag3.
        /// </value>
        public string Tag3 { get { return m_tag3; } set { m_tag3 = value; } }

        private string m_tag4;
        /// <summary>
        /// Gets or sets the tag4 data.
        /// </summary>
        /// <value>
        /// The tag4.
        /// </value>
        public string Tag4 { get { return m_tag4; } set { m_tag4 = value; } }

        private string m_tag5;
        /// <summary>
        /// Gets or sets the tag5 data.
        /// </summary>
        /// <value>
        /// The tag5.
        /// </value>
        public string Tag5 { get { return m_tag5; } set { m_tag5 = value; } }

        private string m_optionCode;
        /// <summary>
        /// Gets or sets the option code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string OptionCode { get { return m_optionCode; } set { m_optionCode = value; } }

        private string m_optDescription;
        /// <summary>
        /// Gets or sets the option description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string OptionDescription { get { return m_optDescription; } set { m_optDescription = value; } }

        private string m_optsCombined;
        /// <summary>
        /// Gets or sets the combined option code/description.
        /// </summary>
        /// <value>
        /// The combined.
        /// </value>
        public string OptionsCombined { get { return m_optsCombined; } set { m_optsCombined = value; } }

        private int m_optCount;
        /// <summary>
        /// Gets or sets the number of records found.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count { get { return m_optCount; } set { m_optCount = value; } }

        private object m_dataObject;
        /// <summary>
        /// Gets or sets the data object, used to be able to connect other information between 
        /// different system components.
        /// </summary>
        /// <value>
        /// The object data.
        /// </value>
        public object ObjectData { get { return m_dataObject; } set { m_dataObject = value; } }


        /// <summary>
        /// Initializes a new instance of the <see cref="StandardOptionsTable"/> class.
        /// </summary>
        public StandardOptionsTable()
        {
            m_partNum = "";
            m_entCode = "";
            m_catCode = "";
            m_tag1 = "";
            m_tag2 = "";
            m_tag3 = "";
            m_tag4 = "";
            m_tag5 = "";
            m_optionCode = "";
            m_optDescription = "";
            m_optsCombined = "";
            m_optCount = 0;
            m_dataObject = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardOptionsTable"/> class.
        /// </summary>
        /// <param name="in_table">The in_table.</param>
        public StandardOptionsTable(StandardOptionsTable in_table)
        {
            PartNumber = in_table.PartNumber;
            EnterpriseCode = in_table.EnterpriseCode;
            CatalogCode = in_table.CatalogCode;
            Tag1 = in_table.Tag1;
            Tag2 = in_table.Tag2;
            Tag3 = in_table.Tag3;
            Tag4 = in_table.Tag4;
            Tag5 = in_table.Tag5;
            OptionCode = in_table.OptionCode;
            OptionDescription = in_table.OptionDescription;
            OptionsCombined = in_table.OptionsCombined;
            Count = in_table.Count;
            ObjectData = in_table.ObjectData;
        }

        /// <summary>
        /// Asks this instance if it is empty.
        /// </summary>
        /// <returns>
        /// true or false
        /// </returns>
        public bool isEmpty()
        {
            bool rVal = false;

            rVal = (PartNumber == "" && EnterpriseCode == "" && CatalogCode == "" && Tag1 == "" && Tag2 == "" &&
                Tag3 == "" && Tag4 == "" && Tag5 == "" && OptionCode == "" && OptionDescription == "");

            return rVal;
        }
    }
}
