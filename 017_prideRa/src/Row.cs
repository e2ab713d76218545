/*
 * Holds one string key and its string value.
 */
namespace prideRa
{
    public class Row
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
