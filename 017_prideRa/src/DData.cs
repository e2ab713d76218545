/*
 * Pairs an integer index with a string value; plain data holder.
 */
namespace prideRa
{
    public class DData
    {
        public int index { get; set; }
        public string data { get; set; }
    }
}
