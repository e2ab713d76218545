
/*
 * Declares an empty internal class with no members inside the library namespace.
 */
namespace Mitavan.Lib
{
    internal class AWS
    {
    }
}
