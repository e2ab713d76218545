/*
 * Holds text formatting settings for a symbol on top of the data psSymbol already carries. There
 * are three groups of auto-properties, one each for height, invisibility and width factor, and
 * every group covers the same 21 text tags. The class has no logic of its own, so each value stays
 * at the C# default (0.0 or false) until a caller assigns it. That means an unset width factor
 * reads as zero, not one.
 */
namespace psAcCommon
{
    /// <summary>
    /// Plain data holder: nothing in this class reads, checks or ties these values together, so any
    /// consistency between a tag's height, visibility and width factor is up to the code that fills
    /// it.
    /// </summary>
    public class psSymbolHIW : psSymbol
    {
        // TEXT TAGS - HEIGHT

        public double partNumberHeight { get; set; }
        public double enterpriseCodeHeight { get; set; }
        public double catalogCodeHeight { get; set; }
        public double quantityHeight { get; set; }
        public double optionsHeight { get; set; }
        public double descriptionHeight { get; set; }
        /// <summary>
        /// The tag1 to tag5, iText1 to iText6 and conn1 to conn4 slots are numbered entries with no
        /// meaning given here; each slot keeps the same name stem across all three groups.
        /// </summary>
        public double tag1Height { get; set; }
        public double tag2Height { get; set; }
        public double tag3Height { get; set; }
        public double tag4Height { get; set; }
        public double tag5Height { get; set; }
        public double iText1Height { get; set; }
        public double iText2Height { get; set; }
        public double iText3Height { get; set; }
        public double iText4Height { get; set; }
        public double iText5Height { get; set; }
        public double iText6Height { get; set; }
        public double conn1Height { get; set; }
        public double conn2Height { get; set; }
        public double conn3Height { get; set; }
        public double conn4Height { get; set; }

        // TEXT TAGS - INVISIBLE

        public bool partNumberInvisible { get; set; }
        /// <summary>
        /// Flags that pair one-to-one with the height properties above; false, the default, leaves
        /// a tag not marked invisible.
        /// </summary>
        public bool enterpriseCodeInvisible { get; set; }
        public bool catalogCodeInvisible { get; set; }
        public bool quantityInvisible { get; set; }
        public bool optionsInvisible { get; set; }
        public bool descriptionInvisible { get; set; }
        public bool tag1Invisible { get; set; }
        public bool tag2Invisible { get; set; }
        public bool tag3Invisible { get; set; }
        public bool tag4Invisible { get; set; }
        public bool tag5Invisible { get; set; }
        public bool iText1Invisible { get; set; }
        public bool iText2Invisible { get; set; }
        public bool iText3Invisible { get; set; }
        public bool iText4Invisible { get; set; }
        public bool iText5Invisible { get; set; }
        public bool iText6Invisible { get; set; }
        public bool conn1Invisible { get; set; }
        public bool conn2Invisible { get; set; }
        public bool conn3Invisible { get; set; }
        public bool conn4Invisible { get; set; }

        // TEXT TAGS - WIDTH FACTOR

        public double partNumberWidthFactor { get; set; }
        /// <summary>
        /// Width factors for the same tags; nothing here keeps them positive or defaults them to
        /// one.
        /// </summary>
        public double enterpriseCodeWidthFactor { get; set; }
        public double catalogCodeWidthFactor { get; set; }
        public double quantityWidthFactor { get; set; }
        public double optionsWidthFactor { get; set; }
        public double descriptionWidthFactor { get; set; }
        public double tag1WidthFactor { get; set; }
        public double tag2WidthFactor { get; set; }
        public double tag3WidthFactor { get; set; }
        public double tag4WidthFactor { get; set; }
        public double tag5WidthFactor { get; set; }
        public double iText1WidthFactor { get; set; }
        public double iText2WidthFactor { get; set; }
        public double iText3WidthFactor { get; set; }
        public double iText4WidthFactor { get; set; }
        public double iText5WidthFactor { get; set; }
        public double iText6WidthFactor { get; set; }
        public double conn1WidthFactor { get; set; }
        public double conn2WidthFactor { get; set; }
        public double conn3WidthFactor { get; set; }
        public double conn4WidthFactor { get; set; }
    }
}
