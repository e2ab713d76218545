// Replacement of the ComponentOne input controls (C1TextBox, C1ComboBox), written from the parts' calls only:
// the plain WinForms text box and combo box.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.Input
{
    public class C1TextBox : TextBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class C1ComboBox : ComboBox { }
}
