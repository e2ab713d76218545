/*
 * Entity row for the NOTES table, with eight note text columns, NOTES1 through NOTES8, and a PRINT
 * column. PRINT is stored as a string here, unlike the Boolean Print in PrintNotes, and with no
 * constructor every string starts as null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LanleVel.Specification
{
    #region NotesTable

    [Table("NOTES")]
    public class NotesTable
    {
        [Key]
        public int? id { get; set; }

        [Column("NOTES1")]
        public string Notes1 { get; set; }

        [Column("NOTES2")]
        public string Notes2 { get; set; }

        [Column("NOTES3")]
        public string Notes3 { get; set; }

        [Column("NOTES4")]
        public string Notes4 { get; set; }

        [Column("NOTES5")]
        public string Notes5 { get; set; }

        [Column("NOTES6")]
        public string Notes6 { get; set; }

        [Column("NOTES7")]
        public string Notes7 { get; set; }

        [Column("NOTES8")]
        public string Notes8 { get; set; }

        [Column("PRINT")]
        public string Print { get; set; }

    }
    #endregion
}
