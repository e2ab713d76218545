/*
 * Declares an empty class that, inside psCommon, hides System.Windows.Forms.Cursor.
 */
using System.Windows.Forms;


namespace psCommon
{
    class Cursor
    {
    }
}
