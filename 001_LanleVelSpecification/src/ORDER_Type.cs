/*
 * Entity row for the ORDERTYPE table that pairs a code with its description, with TypeCode mapped
 * to CODE and TypeDesc mapped to DESCRIPTION.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region ORDER_Type

    [Table("ORDERTYPE")]
    public class ORDER_Type
    {
        [Key]
        public int? ID { get; set; }

        [Column("CODE")]
        public string TypeCode { get; set; }

        [Column("DESCRIPTION")]
        public string TypeDesc { get; set; }
    }
    #endregion


}
