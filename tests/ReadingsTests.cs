/*
 * Round-trips the readings grid through its filter, full-screen view, CSV export, clear and CSV
 * import, with no bus involved. The grid is filled by decoding one hex telegram typed into a text
 * box, its rows are snapshotted as text, and later steps are compared with that snapshot. The file
 * dialogs are pointed at a fresh temporary folder, and Dialogs captures the message box texts so
 * they can be asserted.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using WELLARIO;
using Xunit;

namespace MBusReader.Tests
{
    public class ReadingsTests
    {
        /// <summary>
        /// Snapshots every cell of every row as text so grids can be compared by value; null cells
        /// become empty strings.
        /// </summary>
        static string[][] Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => System.Convert.ToString(c.Value)).ToArray()).ToArray();
        }

        [Fact]
        public void ReadingsGoToCsvAndBackAndAreFilteredClearedAndShownFullScreen()
        {
            // A unique folder name per run keeps files from other runs apart; the folder is
            // deleted at the end.
            string folder = Path.Combine(Path.GetTempPath(), "mbus-readings-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                // With append off, decoding and importing replace the grid contents.
                Gui.Get<CheckBox>(form, "chkAppenddata").Checked = false;
                Gui.Get<TextBox>(form, "textBox1").Text = "68 21 21 68 08 01 72 78 56 34 12 24 40 01 07 55 00 00 00 0C 13 78 56 34 12 02 5A 2C 01 42 6C 01 11 01 FD 17 00 E1 16";
                // Decoding the telegram yields five reading rows.
                Gui.Click(form, "button1_Click_1");
                var readings = Gui.Get<DataGridViewX>(form, "dgvSlaveList1");
                string[][] before = Rows(readings);
                Assert.Equal(5, before.Length);

                Gui.Get<TextBoxX>(form, "textBoxX1").Text = "flowtemp";
                // Typing into the filter box hides non-matching rows; only row 1 matches flowtemp,
                // and clearing the text shows them all again.
                Assert.Equal(new[] { 1 }, readings.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Index));
                Gui.Get<TextBoxX>(form, "textBoxX1").Text = "";

                string[][] shown = null;
                // The full-screen dialog is inspected while it is open: its first control holds a
                // single grid whose rows must equal the snapshot.
                dialogs.Inspect = dialog => shown = Rows(dialog.Controls[0].Controls.OfType<DataGridView>().Single());
                Gui.Click(form, "btnFS1_Click");
                Assert.Equal(before, shown);

                var save = Gui.Get<SaveFileDialog>(form, "SFDExportCSVFile");
                save.InitialDirectory = folder;
                Gui.Click(form, "btnExport1_Click");
                Assert.Contains("Data Exported Successfully!...", dialogs.Messages);
                // The exported file is found through save.FileName and must start with the
                // fourteen-field header.
                Assert.StartsWith("Location,Date,Time,Addr.,Id.No,Man.,No.,Value,Unit,Description,Type,Module,St.No,Tariff", File.ReadAllText(save.FileName));

                Gui.Click(form, "btnClear1_Click");
                Assert.Equal(0, readings.RowCount);
                // Clearing empties the grid and disables export along with it.
                Assert.False(Gui.Get<ButtonX>(form, "btnExport1").Enabled);

                var open = Gui.Get<OpenFileDialog>(form, "OFDImportCSVFile");
                open.FileName = save.FileName;
                Gui.Click(form, "btnimport1_Click");
                Assert.Equal("Data Imported Successfully!...", dialogs.Messages.Last());
                // Importing the exported file restores the snapshot cell for cell.
                Assert.Equal(before, Rows(readings));

                string wrong = Path.Combine(folder, "wrong.csv");
                // A file with only three header fields is rejected as the wrong file.
                File.WriteAllText(wrong, "Location,Date,Time\r\nHall,01-01-2024,10:00:00\r\n");
                open.FileName = wrong;
                Gui.Click(form, "btnimport1_Click");
                Assert.Equal("Wrong File Selected for Import\nPlease do Cross Verify the File by Opening Manually...", dialogs.Messages.Last().Replace("\r", ""));
                // Without "append", the grid is emptied before the file is checked.
                Assert.Equal(0, readings.RowCount);

                // With "append", the rows already there stay.
                Gui.Get<CheckBox>(form, "chkAppenddata").Checked = true;
                open.FileName = save.FileName;
                Gui.Click(form, "btnimport1_Click");
                open.FileName = wrong;
                Gui.Click(form, "btnimport1_Click");
                Assert.StartsWith("Wrong File Selected for Import", dialogs.Messages.Last());
                // The good file is imported first and then the wrong one; the grid still equals
                // the snapshot, so the rejected file added and removed nothing.
                Assert.Equal(before, Rows(readings));
            }
            Directory.Delete(folder, true);
        }
    }
}
