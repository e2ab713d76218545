/*
 * Entity row for the TAX table, holding a description, a rate, what it applies to, an include flag
 * and a stored tax amount. Rate and amount are separate columns, and nothing here derives one from
 * the other.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region TaxInformation

    [Table("TAX")]
    public class TaxInformation
    {
        [Key]
        public int? id { get; set; }

        [Column("DESCRIPTION")]
        public string Description { get; set; }

        [Column("TAX_RATE")]
        public double TaxRate { get; set; }

        [Column("APPLY_TO")]
        public string ApplyTo { get; set; }

        [Column("INCLUDE_TAX")]
        public bool includeTax { get; set; }

        [Column("TAX_AMOUNT")]
        public double TaxAmount { get; set; }
    }

    #endregion 
}
