/*
 * The Make Special dialog: the make-typical dialog writing its drawing into the specials folder
 * (pathOfSpecial) instead of a typicals folder.
 */
namespace prideRa
{
    public class Special : makeTypicalForm
    {
        public string pathOfSpecial
        {
            get { return pathOfTypical; }
            set { pathOfTypical = value; }
        }

        public Special()
        {
            Text = "Make Special";
        }
    }
}
