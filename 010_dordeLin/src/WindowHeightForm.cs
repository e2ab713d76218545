/*
 * Form titled "Window Height"; all its controls and layout come from InitializeComponent.
 */
using System.Windows.Forms;

namespace dordeLin
{
    public partial class WindowHeightForm : Form
    {
        public WindowHeightForm()
        {
            InitializeComponent();
        }
    }
}
