/*
 * Entity row for the COMPANYTYPE table, holding a nullable ID key and a single TYPE text column,
 * with no defaults set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region CompanyUserType
    [Table("COMPANYTYPE")]
    public class CompanyUserType
    {
        [Key]
        public int? ID { get; set; }

        [Column("TYPE")]
        public string Type { get; set; }
    }
    #endregion

}
