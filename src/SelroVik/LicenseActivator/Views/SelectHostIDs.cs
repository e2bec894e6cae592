/*
 * User control that lays out the choice between activating for this computer or for another
 * computer's host identifier file.
 */
using System.Windows.Forms;

namespace SelroVik.LicenseActivator.Views
{
    public partial class SelectHostIDs : UserControl
    {
        public SelectHostIDs()
        {
            InitializeComponent();
        }
    }
}
