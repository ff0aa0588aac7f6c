/*
 * An empty form: it adds no controls or handlers of its own.
 */
using System.Windows.Forms;

namespace WELLARIO
{
    public class frmLoader : Form
    {
    }
}
