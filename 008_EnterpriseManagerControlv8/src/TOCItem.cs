/*
 * Data record for one table-of-contents entry of a catalog: its own ID, the owning catalog ID, a
 * Parent ID that links it to another entry, a Level, a numeric Type and its text. Every field
 * starts at zero or an empty string, and the properties store values without checks.
 */
using System;

namespace EnterpriseManagerControl.v8
{
    public class TOCItem
    {
        private UInt64 m_id;
        private UInt64 m_catalog_id;
        private UInt64 m_parent;
        private int m_level;
        private int m_type;
        private string m_value;

        public TOCItem()
        {
            m_id = 0;
            m_catalog_id = 0;
            m_parent = 0;
            m_level = 0;
            m_type = 0;
            m_value = "";
        }

        public UInt64 ID
        {
            get
            {
                return m_id;
            }
            set { m_id = value; }
        }
        public UInt64 CatalogID
        {
            get
            {
                return m_catalog_id;
            }
            set { m_catalog_id = value; }
        }
        public UInt64 Parent
        {
            get
            {
                return m_parent;
            }
            set { m_parent = value; }
        }

        public int Level
        {
            get
            {
                return m_level;
            }
            set { m_level = value; }
        }

        public int Type
        {
            get
            {
                return m_type;
            }
            set { m_type = value; }
        }

        /// <summary>
        /// Description reads and writes the field m_value, so the stored text and the property have
        /// different names.
        /// </summary>
        public string Description
        {
            get
            {
                return m_value;
            }
            set { m_value = value; }
        }

    }
}
