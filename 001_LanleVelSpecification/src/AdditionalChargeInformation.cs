/*
 * Entity row for the ADDITIONAL_CHARGE table, where each property names its column through an
 * attribute and id is the nullable key. The constructor fills every string and number, so a new,
 * unsaved charge has no null fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region AdditionalChargesInformation

    [Table("ADDITIONAL_CHARGE")]
    public class AdditionalChargeInformation
    {
        [Key]
        public int? id { get; set; }

        [Column("DESCRIPTION")]
        public string Description { get; set; }

        [Column("PERCENTAGE")]
        public double Percentage { get; set; }

        [Column("PERCENTAGE_OF")]
        public string PercentageOf { get; set; }

        [Column("CHOICE_OF")]
        public string ChoiceOf { get; set; }

        [Column("BILL_TO")]
        public string BillTo { get; set; }

        [Column("AMOUNT")]
        public double Amount { get; set; }

        [Column("TAXABLE")]
        public Boolean Taxable { get; set; }

        [Column("INCLUDECHARGE")]
        public Boolean IncludeCharge { get; set; }

        [Column("CHARGE_AMOUNT")]
        public double ChargeAmount { get; set; }

        [Column("ENT_CODE")]
        public string EnterpriseCode { get; set; }

        [Column("CAT_CODE")]
        public string CatalogueCode { get; set; }

        public AdditionalChargeInformation()
        {
            Description = "";
            Percentage = 0.00;
            // The code scopes default to "ALL CAT" and "ALL MFG" rather than empty strings. A
            // fresh charge therefore writes those values into CAT_CODE and ENT_CODE unless a
            // caller sets them.
            CatalogueCode = "ALL CAT";
            PercentageOf = "";
            ChoiceOf = "";
            BillTo = "";
            Amount = 0.00;
            Taxable = false;
            IncludeCharge = false;
            ChargeAmount = 0.00;
            EnterpriseCode = "ALL MFG";
        }
    }

    #endregion
}
