/*
 * Entity row for PROJECT_MANAGEMENT, holding one contact entry with name, sales number,
 * department, phone, mobile, email and a custom field. There is no constructor, so every string
 * starts as null until set.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region ProjectManagement
    [Table("PROJECT_MANAGEMENT")]
    public class ProjectManagement
    {
        [Key]
        public int? id { get; set; }

        [Column("NAME")]
        public string Name { get; set; }

        [Column("SALES_NUMBER")]
        public string SalesNumber { get; set; }

        [Column("DEPARTMENT")]
        public string Department { get; set; }

        [Column("PHONE")]
        public string Phone { get; set; }

        [Column("MOBILE")]
        public string Mobile { get; set; }

        [Column("EMAIL")]
        public string Email { get; set; }

        [Column("CUSTOM")]
        public string Custom { get; set; }
    }
    #endregion
}
