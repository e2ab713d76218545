/*
 * Declares pmAccess64, a public class in psCommon with no members.
 */
namespace psCommon
{
    public class pmAccess64
    {
    }
}
