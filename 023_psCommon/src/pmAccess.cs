/*
 * Declares an empty public class with no members in psCommon.
 */
namespace psCommon
{
    public class pmAccess
    {
    }
}
