/*
 * Exercises the meter list grid dgvSlaveList in serial mode. It covers the handlers that insert,
 * append, delete, remove checked and clear rows, select-all and search, the 50-row cap of the demo
 * version, checks on edited addresses, and CSV export and import with their refusals. Rows turns
 * each row without its check column into strings, so lists and files can be compared as arrays.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using WELLARIO;
using Xunit;

namespace MBusReader.Tests
{
    public class MeterListTests
    {
        const string Header = "Location,Primary Address,Secondary ID,State / Error-Code,Manufacture,Version,Medium,No of Parameters,COM / TCP";

        static DataGridViewX List(frmWellaRio form)
        {
            return Gui.Get<DataGridViewX>(form, "dgvSlaveList");
        }

        static string[][] Rows(frmWellaRio form)
        {
            // Cell 0 is the check box and is skipped. Convert.ToString gives "" for null and text
            // for numbers, so an integer 0 compares equal to "0".
            return List(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => System.Convert.ToString(c.Value)).ToArray()).ToArray();
        }

        static frmWellaRio SerialForm()
        {
            var form = Gui.Start();
            // Serial mode makes new rows take the COM combo's text, here NO COM FOUND.
            Gui.Get<RadioButton>(form, "radioButton1").Checked = true;
            // Starting unchecked means the later Checked = true is a real change that checks every
            // row.
            Gui.Get<CheckBox>(form, "checkBox1").Checked = false;
            return form;
        }

        [Fact]
        public void RowsAreInsertedAppendedDeletedSelectedFilteredAndCleared()
        {
            using (var form = SerialForm())
            using (var dialogs = new Dialogs(form))
            {
                var list = List(form);
                var count = Gui.Get<TextBoxX>(form, "txtAppendSlaveCount");
                count.Text = "1";
                Gui.Click(form, "insertSlaveToolStripMenuItem_Click");
                // A new row gets primary address 0 and the secondary ID 00000000, eight zeros.
                Assert.Equal(new[] { "1", "0", "00000000", "", "", "", "", "", "NO COM FOUND" }, Rows(form).Single());
                Gui.Click(form, "appendSlaveToolStripMenuItem_Click");
                // Append moves the current cell to the new row, index 1, and delete then removes
                // that current row.
                Assert.Equal(1, list.CurrentCell.RowIndex);
                Gui.Click(form, "deleteSlaveToolStripMenuItem_Click");
                Assert.Equal(1, list.RowCount);

                count.Text = "3";
                // Each button adds the number in txtAppendSlaveCount: 1 + 3 = 4, then 4 + 2 = 6.
                Gui.Click(form, "buttonItem2_Click");
                Assert.Equal(4, list.RowCount);
                count.Text = "2";
                Gui.Click(form, "buttonItem1_Click");
                Assert.Equal(6, list.RowCount);

                list.Rows[0].Cells[0].Value = true;
                list.Rows[5].Cells[0].Value = true;
                // buttonItem3 removes the checked rows, so 6 - 2 = 4 remain.
                Gui.Click(form, "buttonItem3_Click");
                Assert.Equal(4, list.RowCount);

                Gui.Get<CheckBox>(form, "checkBox1").Checked = true;
                Assert.All(list.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells[0].Value));

                list.Rows[2].Cells[1].Value = "Roof";
                // The search ignores case, since "roof" finds "Roof". It hides the other rows
                // rather than removing them, and an empty search shows all four again.
                Gui.Get<TextBoxX>(form, "txtSearch").Text = "roof";
                Assert.Equal(new[] { 2 }, list.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Index));
                Gui.Get<TextBoxX>(form, "txtSearch").Text = "";
                Assert.Equal(4, list.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));

                Gui.Click(form, "btn8_Click");
                Assert.Equal(0, list.RowCount);
                // Clearing an empty list shows a message instead.
                Gui.Click(form, "btn8_Click");
                Assert.StartsWith("No Rows to Clear!...", dialogs.Messages.Last());
            }
        }

        [Fact]
        public void DemoVersionStopsAtFiftyMeters()
        {
            using (var form = SerialForm())
            using (var dialogs = new Dialogs(form))
            {
                // Asking for 60 rows stops at 50 with the demo message, and append at 50 adds
                // nothing.
                Gui.Get<TextBoxX>(form, "txtAppendSlaveCount").Text = "60";
                Gui.Click(form, "buttonItem2_Click");

                Assert.Equal(50, List(form).RowCount);
                Assert.StartsWith("Option Not Available in Demo Version!...", dialogs.Messages.Last());
                Gui.Click(form, "appendSlaveToolStripMenuItem_Click");
                Assert.Equal(50, List(form).RowCount);
            }
        }

        [Fact]
        public void EditedAddressesAreChecked()
        {
            using (var form = SerialForm())
            using (var dialogs = new Dialogs(form))
            {
                Bus.AddRow(form, false, "Hall", "1", "12345678");
                var row = List(form).Rows[0];

                // An address above 250 is refused with a message and the cell is set to the
                // integer 0. Text that is not a number is also reset to 0.
                row.Cells[2].Value = "300";
                Gui.Call(form, "dgvSlaveList_CellEndEdit", form, new DataGridViewCellEventArgs(2, 0));
                Assert.StartsWith("Primary Address must not be Greater than 250", dialogs.Messages.Last());
                Assert.Equal(0, row.Cells[2].Value);

                row.Cells[2].Value = "x";
                Gui.Call(form, "dgvSlaveList_CellEndEdit", form, new DataGridViewCellEventArgs(2, 0));
                Assert.Equal(0, row.Cells[2].Value);

                // A short secondary ID is padded with zeros to eight digits, so 1234 becomes
                // 00001234.
                row.Cells[3].Value = "1234";
                Gui.Call(form, "dgvSlaveList_CellEndEdit", form, new DataGridViewCellEventArgs(3, 0));
                Assert.Equal("00001234", row.Cells[3].Value);
            }
        }

        [Fact]
        public void MeterListGoesToCsvAndComesBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mbus-list-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var form = SerialForm())
            using (var dialogs = new Dialogs(form))
            {
                Bus.AddRow(form, false, "Hall", "1", "12345678");
                Bus.AddRow(form, false, "Roof", "2", "00000123");
                string[][] before = Rows(form);
                var save = Gui.Get<SaveFileDialog>(form, "SFDExportCSVFile");
                save.InitialDirectory = folder;

                // btn7 exports the list, and the file's first line must equal Header exactly.
                Gui.Click(form, "btn7_Click");
                Assert.Contains("Data Exported Successfully!...", dialogs.Messages);
                string file = save.FileName;
                Assert.Equal(Header, File.ReadAllLines(file)[0]);

                // Importing into the emptied list restores the exported rows. Importing the same
                // file again appends, so the rows appear twice.
                List(form).Rows.Clear();
                var open = Gui.Get<OpenFileDialog>(form, "OFDImportCSVFile");
                open.FileName = file;
                Gui.Click(form, "btn5_Click");
                Assert.Equal("Data Imported Successfully!...", dialogs.Messages.Last());
                Assert.Equal(before, Rows(form));

                open.FileName = file;
                Gui.Click(form, "btn5_Click");
                Assert.Equal(before.Concat(before), Rows(form));

                string wrong = Path.Combine(folder, "wrong.csv");
                // A file whose header differs from Header is refused with one message, and a right
                // header over a line with too few columns gets another. Neither adds rows, so 4
                // remain.
                File.WriteAllText(wrong, "Name,Address\r\nHall,1\r\n");
                open.FileName = wrong;
                Gui.Click(form, "btn5_Click");
                Assert.Equal("Choose the Correct File or Data Error...", dialogs.Messages.Last());
                Assert.Equal(4, List(form).RowCount);

                File.WriteAllText(wrong, Header + "\r\nHall,1\r\n");
                open.FileName = wrong;
                Gui.Click(form, "btn5_Click");
                Assert.StartsWith("Wrong File Selected for Import", dialogs.Messages.Last());
                Assert.Equal(4, List(form).RowCount);

                string[][] shown = null;
                // The program's window from btn9 holds a grid inside its first control. Its rows
                // compare equal to Rows, so it shows the list's columns without the check box.
                dialogs.Inspect = dialog => shown = dialog.Controls[0].Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => System.Convert.ToString(c.Value)).ToArray()).ToArray();
                Gui.Click(form, "btn9_Click");
                Assert.Equal(before.Concat(before), shown);

                // A line with an address above 250 is reported and skipped; the next one is read.
                List(form).Rows.Clear();
                // Rows are numbered from 1 after the header, so the line with 300 is row 1. Only
                // Roof is imported.
                File.WriteAllText(wrong, Header + "\r\nHall,300,12345678,,,,,,\r\nRoof,2,00000123,,,,,,\r\n");
                open.FileName = wrong;
                Gui.Click(form, "btn5_Click");
                Assert.Equal(new[] { "The Row 1 of Primary Address is Greater than 250", "Data Imported Successfully!..." }, dialogs.Messages.Skip(dialogs.Messages.Count - 2));
                Assert.Equal(new[] { "Roof", "2", "00000123" }, Rows(form).Single().Take(3));

                // With TCP chosen, import is refused in the demo version with its own message.
                Gui.Get<RadioButton>(form, "radioButton2").Checked = true;
                Gui.Click(form, "btn5_Click");
                Assert.StartsWith("Demo Version of TCP has No Option to Import", dialogs.Messages.Last());
            }
            Directory.Delete(folder, true);
        }
    }
}
