/*
 * Holds a catalog code, enterprise code, part number, five free-form tag strings and a list of
 * StandardOptionSet entries, as a plain mutable container with no validation or behavior.
 */
using System.Collections.Generic;

namespace StandardOptionsLibrary
{
    public class StandardOptionData
    {
        private string m_catalogcode;
        private string m_EnterpriseCode;
        private string m_PartNumber;
        private string m_tag1;
        private string m_tag2;
        private string m_tag3;
        private string m_tag4;
        private string m_tag5;
        private List<StandardOptionSet> m_optionsToAdd;

        /// <summary>
        /// Every string starts as "" and the list as an empty one, so a freshly built instance can
        /// be read and appended to without null checks.
        /// </summary>
        public StandardOptionData()
        {
            m_catalogcode = "";
            m_EnterpriseCode = "";
            m_PartNumber = "";
            m_tag1 = "";
            m_tag2 = "";
            m_tag3 = "";
            m_tag4 = "";
            m_tag5 = "";
            m_optionsToAdd = new List<StandardOptionSet>();
        }

        /// <summary>
        /// Setters here store whatever is passed, including null, so the non-null defaults from the
        /// constructor last only until a caller overwrites them.
        /// </summary>
        public string CatalogCode
        {
            get { return m_catalogcode; }
            set { m_catalogcode = value; }
        }

        public string EnterpriseCode
        {
            get { return m_EnterpriseCode; }
            set { m_EnterpriseCode = value; }
        }

        public string PartNumber
        {
            get { return m_PartNumber; }
            set { m_PartNumber = value; }
        }

        public string Tag1
        {
            get { return m_tag1; }
            set { m_tag1 = value; }
        }

        public string Tag2
        {
            get { return m_tag2; }
            set { m_tag2 = value; }
        }

        public string Tag3
        {
            get { return m_tag3; }
            set { m_tag3 = value; }
        }

        public string Tag4
        {
            get { return m_tag4; }
            set { m_tag4 = value; }
        }

        public string Tag5
        {
            get { return m_tag5; }
            set { m_tag5 = value; }
        }

        /// <summary>
        /// The getter hands out the live list, so adding to it changes this object; the setter
        /// keeps the given reference rather than copying it.
        /// </summary>
        public List<StandardOptionSet> OptionsToAdd
        {
            get { return m_optionsToAdd; }
            set { m_optionsToAdd = value; }
        }
    }
}
