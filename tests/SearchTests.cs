/*
 * Runs the device search in both modes chosen by cmbSearch1 and checks what lands in the slave
 * list and the counters. Index 1 scans primary addresses and counts tried, found and failed
 * addresses; index 0 searches by secondary ID and can be narrowed by a manufacturer mask typed
 * into txtMFID. The last test stops a search midway and checks that the counter freezes and that
 * the controls, the tab and the connection come back.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace MBusReader.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Skips the first two columns and keeps the next seven, in the order of the expected
        /// arrays.
        /// </summary>
        static string[][] Rows(DataGridViewX grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Skip(2).Take(7).Select(c => System.Convert.ToString(c.Value)).ToArray()).ToArray();
        }

        [Fact]
        public void PrimarySearchListsTheMetersAndCountsTheAddresses()
        {
            // The third meter's seventh field, 10, is expected back as the state "10 / No Flow".
            using (var bus = new Bus("3:12345678:PAD:07:12345678:300", "2:23456789:PAD:07:5550:215", "5:45678901:ELS:16:1000:190:10"))
            using (var form = Gui.Start())
            {
                bus.Connect(form, delay: 40);
                Gui.Get<ComboBox>(form, "cmbSearch1").SelectedIndex = 1;
                // A meter left selected answers the first telegram; address 1 is silent after it.
                bus.Meter("45678901").Selected = true;

                // A full primary scan tries every address, so it gets a 60-second limit.
                Bus.Run(form, "btnSearch_Click", 60000);

                var list = Gui.Get<DataGridViewX>(form, "dgvSlaveList");
                // Primary Address, Secondary ID, State / Error-Code, Manufacture, Version, Medium, No of Parameters
                Assert.Equal(new[]
                {
                    new[] { "2", "23456789", "00 / ", "PAD", "01", "07/Water", "5" },
                    new[] { "3", "12345678", "00 / ", "PAD", "01", "07/Water", "5" },
                    new[] { "5", "45678901", "10 / No Flow", "ELS", "01", "16/Cold Water", "5" },
                }, Rows(list));
                // 250 addresses are tried, 3 answer and 250 - 3 = 247 fail.
                Assert.Equal(new[] { "250", "3", "247" }, new[] { "lblT", "lblS", "lblF" }.Select(n => Gui.Get<Label>(form, n).Text));
            }
        }

        [Fact]
        public void SecondarySearchListsTheMetersByIdWithAndWithoutManufacturerFilter()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300", "0:12345679:PAD:07:5550:215", "2:23456789:ELS:07:1000:190"))
            using (var form = Gui.Start())
            {
                bus.Connect(form, delay: 40);
                Gui.Get<ComboBox>(form, "cmbSearch1").SelectedIndex = 0;
                var list = Gui.Get<DataGridViewX>(form, "dgvSlaveList");

                Bus.Run(form, "btnSearch_Click", 60000);
                // The secondary search lists address 0 for every meter, whatever its primary
                // address, and tells apart IDs that differ only in the last digit.
                Assert.Equal(new[]
                {
                    new[] { "0", "12345678", "00 / ", "PAD", "01", "07/Water", "5" },
                    new[] { "0", "12345679", "00 / ", "PAD", "01", "07/Water", "5" },
                    new[] { "0", "23456789", "00 / ", "ELS", "01", "07/Water", "5" },
                }, Rows(list));
                Assert.Equal("3", Gui.Get<Label>(form, "lblFound1").Text);

                // PAD is 24 40 on the wire; the box is padded with F (any version and medium).
                Gui.Get<CheckBox>(form, "chkMFID").Checked = true;
                Gui.Get<TextBoxX>(form, "txtMFID").Text = "2440";
                Gui.Click(form, "txtMFID_Leave");
                // Leaving the box pads the four typed digits to eight with F.
                Assert.Equal("2440FFFF", Gui.Get<TextBoxX>(form, "txtMFID").Text);
                Bus.Run(form, "btnSearch_Click", 60000);
                // With the mask only the two PAD meters remain; the ELS meter is left out.
                Assert.Equal(new[] { "12345678", "12345679" }, Rows(list).Select(r => r[1]));
            }
        }

        [Fact]
        public void StopEndsARunningSearchAndGivesTheControlsBack()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300"))
            using (var form = Gui.Start())
            {
                bus.Connect(form, delay: 100);
                Gui.Get<ComboBox>(form, "cmbSearch1").SelectedIndex = 1;
                var total = Gui.Get<Label>(form, "lblT");

                Gui.Click(form, "btnSearch_Click");
                // A running search hides superTabItem1, and it must be visible again once stopped.
                Assert.False(Gui.Get<SuperTabItem>(form, "superTabItem1").Visible);
                // At least three addresses tried shows the search is under way before stop is
                // clicked.
                Assert.True(Gui.PumpUntil(() => int.Parse(total.Text) >= 3, 10000));
                Gui.Click(form, "btn6_Click");
                Gui.Pump(500);
                string stoppedAt = total.Text;
                Gui.Pump(500);

                // Two samples 500 ms apart must match, so no address is tried after stop.
                Assert.Equal(stoppedAt, total.Text);
                // Fewer than 10 addresses tried shows the search ended early.
                Assert.True(int.Parse(stoppedAt) < 10);
                Assert.True(Gui.Get<ButtonX>(form, "btn1").Enabled);
                Assert.False(Gui.Get<ButtonX>(form, "btn6").Enabled);
                Assert.True(Gui.Get<SuperTabItem>(form, "superTabItem1").Visible);
                Assert.False(Gui.Get<System.Net.Sockets.TcpClient>(form, "MBUSTcpClient").Connected);
            }
        }
    }
}
