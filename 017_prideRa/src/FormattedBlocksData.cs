/*
 * Carries one part number and its attribute rows, grouped as lists of key/value Row entries.
 */
using System.Collections.Generic;

namespace prideRa
{
    public class FormattedBlocksData
    {
        public string PartNumber { get; set; }
        public List<List<Row>> AttValsList { get; set; }
    }
}
