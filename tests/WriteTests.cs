/*
 * Exercises the slave list's read and write actions against a simulated bus: reading one row,
 * setting primary address and secondary ID, and application reset, first for the selected row and
 * then for every checked row. Each write is confirmed by reading the meter back or by its log or
 * message text. The tests close with a meter that does not answer, or an address out of range, to
 * check the error path.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using WELLARIO;
using Xunit;

namespace MBusReader.Tests
{
    public class WriteTests
    {
        /// <summary>
        /// Selects a row by making one of its cells current, then runs the handler; the single-row
        /// actions act on the current row.
        /// </summary>
        static void OnRow(frmWellaRio form, int row, string handler)
        {
            var list = Gui.Get<DataGridViewX>(form, "dgvSlaveList");
            list.CurrentCell = list.Rows[row].Cells[1];
            Bus.Run(form, handler);
        }

        /// <summary>
        /// Edits the address and ID cells, columns 2 and 3, which the write actions take as the
        /// values to send.
        /// </summary>
        static void SetRow(frmWellaRio form, int row, string primary, string secondary)
        {
            var list = Gui.Get<DataGridViewX>(form, "dgvSlaveList");
            list.Rows[row].Cells[2].Value = primary;
            list.Rows[row].Cells[3].Value = secondary;
        }

        /// <summary>
        /// Distinct values of one readings column, so a meter's five rows collapse to one value.
        /// </summary>
        static string[] Read(frmWellaRio form, int column)
        {
            return Gui.Get<DataGridViewX>(form, "dgvSlaveList1").Rows.Cast<DataGridViewRow>().Select(r => System.Convert.ToString(r.Cells[column].Value)).Distinct().ToArray();
        }

        [Fact]
        public void ReadNodeByPrimaryAddressAndBySecondaryId()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300", "0:23456789:PAD:07:5550:215"))
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                bus.Connect(form);
                Bus.AddRow(form, false, "Hall", "1", "12345678");
                Bus.AddRow(form, false, "Roof", "0", "23456789");

                OnRow(form, 0, "readSlaveToolStripMenuItem_Click");
                // Address 1 is not zero, so the row is read by primary address.
                Assert.Equal("Reading Primary Address  1 Success .... ", dialogs.Messages.Last());
                Assert.Equal(new[] { "Hall|12345678" }, Read(form, 0).Zip(Read(form, 4), (a, b) => a + "|" + b));

                OnRow(form, 1, "readSlaveToolStripMenuItem_Click");
                // Roof's address is 0, so the read goes by its secondary ID instead.
                Assert.Equal("Reading Secondary ID  23456789 Success .... ", dialogs.Messages.Last());
                // Only Roof's rows remain, so each single read replaces the grid.
                Assert.Equal(new[] { "Roof|23456789" }, Read(form, 0).Zip(Read(form, 4), (a, b) => a + "|" + b));

                // A silent meter gets an error row and no success message.
                Bus.AddRow(form, false, "Gone", "9", "99999999");
                int shown = dialogs.Messages.Count;
                OnRow(form, 2, "readSlaveToolStripMenuItem_Click");
                // No message is added for the silent meter; the failure shows only as the error
                // row.
                Assert.Equal(shown, dialogs.Messages.Count);
                Assert.Equal(new[] { "9|**Error**" }, Read(form, 3).Zip(Read(form, 7), (a, b) => a + "|" + b));
            }
        }

        [Fact]
        public void WritesToOneRowChangeTheMeter()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300"))
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                bus.Connect(form);
                // The row asks for address 7 while the meter sits at 1; the meter is reached by
                // its ID.
                Bus.AddRow(form, false, "Hall", "7", "12345678");

                OnRow(form, 0, "setPrAddrViaSecondaryIDToolStripMenuItem_Click");
                Assert.Equal("Primary Address Set Sucessfully for 7 .... ", dialogs.Messages.Last());
                OnRow(form, 0, "readSlaveToolStripMenuItem_Click");
                Assert.Equal(new[] { "7" }, Read(form, 3));

                // The new ID is sent by way of address 7, set by the write above.
                SetRow(form, 0, "7", "87654321");
                OnRow(form, 0, "setSecondaryIDViaPrimaryAddressToolStripMenuItem_Click");
                Assert.Equal("Secondary ID ACK Telegram Received Sucessfully for 87654321 .... ", dialogs.Messages.Last());
                OnRow(form, 0, "readSlaveToolStripMenuItem_Click");
                Assert.Equal(new[] { "87654321" }, Read(form, 4));

                OnRow(form, 0, "appResetToPrimaryAddrToolStripMenuItem_Click");
                Assert.Equal("App reset for Pr.Addr Done Sucessfully for 7 .... ", dialogs.Messages.Last());

                // A meter that does not answer is reported as an error.
                SetRow(form, 0, "7", "99999999");
                int shown = dialogs.Messages.Count;
                OnRow(form, 0, "setPrAddrViaSecondaryIDToolStripMenuItem_Click");
                Assert.Equal(shown + 1, dialogs.Messages.Count);
                Assert.DoesNotContain("Sucessfully", dialogs.Messages.Last());

                // An address out of range gives the connection and the controls back.
                SetRow(form, 0, "250", "12345678");
                Gui.Click(form, "setPrAddrViaSecondaryIDToolStripMenuItem_Click");
                Assert.StartsWith("Primary Address must be Between 0 to 250", dialogs.Messages.Last());
                Assert.False(Gui.Get<DevComponents.DotNetBar.ButtonX>(form, "btn6").Enabled);
                Assert.False(Gui.Get<System.Net.Sockets.TcpClient>(form, "MBUSTcpClient").Connected);
            }
        }

        [Fact]
        public void WritesToTheCheckedRowsChangeTheMeters()
        {
            using (var bus = new Bus("2:23456789:PAD:07:5550:215", "0:34567890:ELS:16:1000:190", "4:45678901:PAD:07:1:100"))
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                bus.Connect(form);
                // A and B are checked and asked to move to 11 and 12; C stays unchecked, so its
                // meter keeps address 4.
                Bus.AddRow(form, true, "A", "11", "23456789");
                Bus.AddRow(form, true, "B", "12", "34567890");
                Bus.AddRow(form, false, "C", "13", "45678901");
                var log = Gui.Get<RichTextBox>(form, "txtLog");

                Bus.Run(form, "buttonItem6_Click");
                // "2 / 2" matches the two checked rows, both acknowledged.
                Assert.Equal("Primary Address Telegram Sent Sucessfully..\n2 / 2 .... ", dialogs.Messages.Last().Replace("\r", ""));
                Bus.Run(form, "btn3_Click");
                // The batch read finds the meters at their new addresses 11 and 12.
                Assert.Equal(new[] { "11", "12" }, Read(form, 3));

                // New IDs go to the meters through addresses 11 and 12.
                SetRow(form, 0, "11", "55555555");
                SetRow(form, 1, "12", "66666666");
                log.Text = "";
                Bus.Run(form, "buttonItem7_Click");
                Assert.Contains("***Secondary ID Set Sucessfully... 55555555", log.Text);
                Assert.Contains("***Secondary ID Set Sucessfully... 66666666", log.Text);
                Bus.Run(form, "btn3_Click");
                Assert.Equal(new[] { "55555555", "66666666" }, Read(form, 4));

                log.Text = "";
                Bus.Run(form, "buttonItem8_Click");
                Assert.Contains("***App Primary Address Reset Sucessfully... 11", log.Text);
                Assert.Contains("***App Primary Address Reset Sucessfully... 12", log.Text);
                // The unchecked meter was never written and is still at address 4.
                Assert.Equal(4, bus.Meter("45678901").PrimaryAddress);

                // Reset all is a broadcast and is sent with no row checked.
                foreach (DataGridViewRow row in Gui.Get<DataGridViewX>(form, "dgvSlaveList").Rows)
                    row.Cells[0].Value = false;
                log.Text = "";
                Bus.Run(form, "buttonItem9_Click");
                Assert.Contains("Appl. Reset to Primary address!..", log.Text);

                // A checked meter that does not answer ends the batch with an error.
                SetRow(form, 2, "13", "99999999");
                // Only row 2 is checked now, and its ID is not on the bus.
                Gui.Get<DataGridViewX>(form, "dgvSlaveList").Rows[2].Cells[0].Value = true;
                int shown = dialogs.Messages.Count;
                Bus.Run(form, "buttonItem6_Click");
                // Exactly one message is added, and it is not a success message.
                Assert.Equal(shown + 1, dialogs.Messages.Count);
                Assert.DoesNotContain("Sucessfully", dialogs.Messages.Last());
            }
        }
    }
}
