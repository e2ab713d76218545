/*
 * Holds one catalog's data in two groups of fields, each behind a plain get/set property with no
 * checks. The constructor sets empty strings, zero IDs and View to true, and sets both dates to
 * the current local time as text in the current culture, so the date text depends on the machine's
 * culture. Because the class is [Serializable], formatter-based serialization writes the private
 * fields, so renaming them changes the stored form. ToString returns Name, so list and combo boxes
 * show the catalog's name.
 */
using System;

namespace EnterpriseManagerControl.v8
{
    [Serializable]
    public class Catalog
    {
        //catalogs table
        private UInt64 m_id;
        private string m_code;
        private string m_version;
        private string m_startDate;
        private string m_endDate;
        private UInt64 m_programId;
        private UInt64 m_enterpriseId;
        private bool m_viewable;
        private string m_notes;
        //cat_desc_lang table
        private int m_cat_desc_id;
        private int m_cat_id;
        private int m_cat_lang_id;
        private string m_description;
        private string m_name;




        public Catalog()
        {
            //catalogs table
            m_id = 0;
            m_code = "";
            m_version = "";
            m_startDate = System.DateTime.Now.ToString();
            m_endDate = System.DateTime.Now.ToString();
            m_programId = 0;
            m_enterpriseId = 0;
            m_viewable = true;
            m_notes = "";
            //cat_desc_lang table
            m_cat_desc_id =0;
            m_cat_id =0;
            m_cat_lang_id=0;
            m_description="";
            m_name="";
     }

        public override string ToString()
        {
            return m_name;
        }


        public UInt64 ID
        {
            get
            {
                return m_id;
            }
            set { m_id = value; }
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        /// <summary>
        /// Start and end dates are free text: nothing here parses or orders them, so an end date
        /// earlier than the start date is accepted.
        /// </summary>
        public string StartDate
        {
            get { return m_startDate; }
            set { m_startDate = value; }

        }

        public string EndDate
        {
            get { return m_endDate; }
            set { m_endDate = value; }

        }

        public UInt64 ProgramID
        {
            get { return m_programId; }
            set { m_programId = value; }

        }

        public UInt64 EnterpriseID
        {
            get { return m_enterpriseId; }
            set { m_enterpriseId = value; }

        }

        public bool View
        {
            get{ return m_viewable; }
            set { m_viewable = value; }

        }

        public string Notes
        {
            get { return m_notes; }
            set { m_notes = value; }

        }

        /// <summary>
        /// The description-row IDs are int while the catalog-row IDs above are UInt64, so code that
        /// copies between them needs an explicit cast.
        /// </summary>
        public int CatDescID //id
        {
        get { return m_cat_desc_id; }
        set { m_cat_desc_id = value; }
        }
        public int CatDescCat_ID
        {
            get { return m_cat_id; }
            set { m_cat_id = value; }
        }
        public int CatDescCat_LANG_ID
        {
            get { return m_cat_lang_id; }
            set { m_cat_lang_id = value; }
        }
        public string CatDesc_Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
 
  
 
    }
}
