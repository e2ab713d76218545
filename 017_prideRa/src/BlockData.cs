/*
 * Pairs an object id, kept as a string, with its attribute rows.
 */
using System.Collections.Generic;

namespace prideRa
{
    public class BlockData
    {
        public string ObjectId { get; set; }
        public List<Row> BlockAttr { get; set; }
    }
}
