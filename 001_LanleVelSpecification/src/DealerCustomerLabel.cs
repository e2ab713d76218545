/*
 * Entity row for DEALER_CUSTOMER_LABEL, holding three custom label texts for the dealer side and
 * three for the customer side, with a nullable id key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region DealerCustomerLabel
    [Table("DEALER_CUSTOMER_LABEL")]
     public class DealerCustomerLabel
    {

        [Key]
        public int? id { get; set; }

        [Column("DEALER_CUSTOM1LBL")]
        public string DealerCustom1LBL { get; set; }

        [Column("DEALER_CUSTOM2LBL")]
        public string DealerCustom2LBL { get; set; }

        [Column("DEALER_CUSTOM3LBL")]
        public string DealerCustom3LBL { get; set; }

        [Column("CUSTOMER_CUSTOM1LBL")]
        public string CustomerCustom1LBL { get; set; }

        [Column("CUSTOMER_CUSTOM2LBL")]
        public string CustomerCustom2LBL { get; set; }

        [Column("CUSTOMER_CUSTOM3LBL")]
        public string CustomerCustom3LBL { get; set; }

        public DealerCustomerLabel()
        {
            // Each label starts as "Custom N", where N matches its column number, and both sides
            // use the same three defaults. An unsaved row therefore never has a null label.
            CustomerCustom1LBL = "Custom 1";
            CustomerCustom2LBL = "Custom 2";
            CustomerCustom3LBL = "Custom 3";
            DealerCustom1LBL = "Custom 1";
            DealerCustom2LBL = "Custom 2";
            DealerCustom3LBL = "Custom 3";
        }
    }
    #endregion 
}
