/*
 * The add-in's images: the Apply and Cancel button pictures of the distance keypad (blank
 * placeholders).
 */
namespace nordeTix.Properties
{
    internal class Resources
    {
        internal static System.Drawing.Bitmap CheckMark___Green___32
        {
            get { return new System.Drawing.Bitmap(32, 32); }
        }

        internal static System.Drawing.Bitmap X_Mark___Red_32
        {
            get { return new System.Drawing.Bitmap(32, 32); }
        }
    }
}
