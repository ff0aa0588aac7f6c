using System;
using System.Windows.Forms;

namespace WELLARIO
{
    static class Program
    {
        /// <summary>
        /// The main entry point: the licence check runs while the main window is created.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmWellaRio());
        }
    }
}
