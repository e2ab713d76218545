/*
 * Entity row for the COMPANY table, holding one company record: its code, type, three address
 * lines, location, contact details and a free custom field. Each property maps to a named column,
 * ID is the nullable key, and nothing here validates the values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region CompanyInformation

    [Table("COMPANY")]
    public class CompanyInformation
    {
        [Key]
        public int? ID { get; set; }

        [Column("TYPE")]
        public string Type { get; set; }

        [Column("CODE")]
        public string Code { get; set; }

        [Column("COMPANY")]
        public string Company { get; set; }

        [Column("ADDRESS1")]
        public string Address1 { get; set; }

        [Column("ADDRESS2")]
        public string Address2 { get; set; }

        [Column("ADDRESS3")]
        public string Address3 { get; set; }

        [Column("CITY")]
        public string City { get; set; }

        [Column("STATE")]
        public string State { get; set; }

        [Column("COUNTRY")]
        public string Country { get; set; }

        [Column("POSTALCODE")]
        public string PostalCode { get; set; }

        [Column("CONTACTNAME")]
        public string ContactName { get; set; }

        [Column("PHONE")]
        public string Phone { get; set; }

        [Column("EMAIL")]
        public string Email { get; set; }

        [Column("CUSTOM")]
        public string Custom { get; set; }

        /// <summary>
        /// All fourteen string columns are set to empty strings, so a record saved without edits
        /// writes empty text rather than null. ID is not assigned here and stays null.
        /// </summary>
        public CompanyInformation()
        {
            Custom = "";
            Email = "";
            Phone = "";
            Type = "";
            ContactName = "";
            PostalCode = "";
            Country = "";
            State = "";
            City = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            Company = "";
            Code = "";
        }
    }

    #endregion
}
