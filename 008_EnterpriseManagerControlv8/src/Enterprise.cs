/*
 * Serializable record for an enterprise with ID, Code, Name and a View flag; the constructor sets
 * a zero ID, empty strings and View true.
 */
using System;

namespace EnterpriseManagerControl.v8
{
    [Serializable]
    public class Enterprise
    {
        private UInt64 m_id;
        private string m_code;
        private string m_name;
        private bool m_viewable;

        public Enterprise()
        {
            m_id = 0;
            m_code = "";
            m_name = "";
            m_viewable = true;
        }

        /// <summary>
        /// Joins code and name with " : ": Code "E1" and Name "North" give "E1 : North", and an
        /// unset enterprise shows " : ".
        /// </summary>
        public override string ToString()
        {
            return m_code + " : " + m_name;
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public UInt64 ID
        {
            get
            {
                return m_id;
            }
            set { m_id = value; }
        }

        public string Name
        {
            get
            {
                return m_name;
            }

            set
            {
                m_name = value;
            }
        }

        public bool View
        {
            get
            {
                return m_viewable;
            }
            set
            {
                m_viewable = value;
            }
        }
    }
}
