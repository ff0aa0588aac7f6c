/*
 * The constructor builds the window in code and hooks Load. The log file is read once, when the
 * form loads, so lines written while the window stays open appear only after it is reopened.
 */
using System;
using System.Windows.Forms;

namespace WELLARIO
{
    /// <summary>
    /// Shows today's developer log, the file that StringLogger writes into the DeveloperLog
    /// folder beside the program, read-only.
    /// </summary>
    public class frmDeveloperLog : Form
    {
        private TextBox txtDeveloperLog;

        public frmDeveloperLog()
        {
            txtDeveloperLog = new TextBox();
            txtDeveloperLog.Multiline = true;
            txtDeveloperLog.ReadOnly = true;
            txtDeveloperLog.ScrollBars = ScrollBars.Both;
            txtDeveloperLog.WordWrap = false;
            txtDeveloperLog.Dock = DockStyle.Fill;
            // The fixed-width font and the unwrapped lines keep the log's columns lined up.
            txtDeveloperLog.Font = new System.Drawing.Font("Courier New", 9F);
            Controls.Add(txtDeveloperLog);
            ClientSize = new System.Drawing.Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Developer Log";
            Load += new EventHandler(frmDeveloperLog_Load);
        }

        private void frmDeveloperLog_Load(object sender, EventArgs e)
        {
            // The file name is the local date as day-month-year. It must match the name the log
            // writer uses, or no file is found.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\DeveloperLog\\" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt";
            // A missing file shows a note instead of an empty box.
            if (System.IO.File.Exists(filePath))
                txtDeveloperLog.Text = System.IO.File.ReadAllText(filePath);
            else
                txtDeveloperLog.Text = "No developer log for today.";
        }
    }
}
