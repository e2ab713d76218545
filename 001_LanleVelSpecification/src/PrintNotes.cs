/*
 * Entity row for PRINT_NOTES, holding one notes text, a Boolean PRINT flag and a nullable id key,
 * with no defaults set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    #region PrintNotes

    [Table("PRINT_NOTES")]
    public class PrintNotes
    {
        [Key]
        public int? id { get; set; }

        [Column("NOTES")]
        public string Notes { get; set; }

        [Column("PRINT")]
        public Boolean Print { get; set; }
    }

    #endregion 
}
