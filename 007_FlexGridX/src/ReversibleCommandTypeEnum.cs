/*
 * Categories for tagging reversible commands; Manual is the factory default.
 */
namespace FlexGridX
{
    public enum ReversibleCommandTypeEnum
    {
        Grouping,
        Layout,
        Sorting,
        Filtering,
        Value,
        BulkValue,
        Manual
    }
}
