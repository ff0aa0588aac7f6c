/*
 * Sends hand-typed M-Bus telegrams from the telegram boxes and checks the log and form state. Two
 * tests run against a simulated bus; the third uses none and checks the two refusals, an empty box
 * and a busy bus, neither of which writes to the log.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace MBusReader.Tests
{
    public class TelegramTests
    {
        [Fact]
        public void EachSendButtonSendsItsOwnBox()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300", "2:23456789:PAD:07:5550:215"))
            using (var form = Gui.Start())
            {
                bus.Connect(form);
                // Boxes 7 and 8 hold a different telegram from 9 and 10, so the Tx lines reveal
                // which box each button sends: btnSend7 is expected to send box 9's text and
                // btnSend8 box 10's.
                Gui.Get<TextBoxX>(form, "txtTelegram7").Text = "10 40 01 41 16";
                Gui.Get<TextBoxX>(form, "txtTelegram8").Text = "10 40 01 41 16";
                Gui.Get<TextBoxX>(form, "txtTelegram9").Text = "10 40 02 42 16";
                Gui.Get<TextBoxX>(form, "txtTelegram10").Text = "10 7B 02 7D 16";
                var log = Gui.Get<RichTextBox>(form, "txtLog1");

                Bus.Run(form, "btnSend7_Click");
                // The Tx buffer is logged as hex with no spaces, followed by a space.
                Assert.Contains("Tx-Buffer : 1040024216 ", log.Text);
                // E5 is the M-Bus single-character acknowledgement.
                Assert.Contains("Rx-Buffer : E5 ", log.Text);

                log.Text = "";
                Bus.Run(form, "btnSend8_Click");
                Assert.Contains("Tx-Buffer : 107B027D16 ", log.Text);
                Assert.Contains("Rx-Buffer : 68 ", log.Text);
                // A long frame starting with 68 answers, and the secondary ID it carries is stored
                // in _secAddr.
                Assert.Equal("23456789", Gui.Get<string>(form, "_secAddr"));
            }
        }

        [Fact]
        public void ZeroAddressReadShowsTheStatusRecord()
        {
            using (var bus = new Bus("0:34567890:ELS:16:1000:190:10"))
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                bus.Connect(form);
                Bus.AddRow(form, false, "Cellar", "0", "00000000");
                var list = Gui.Get<DataGridViewX>(form, "dgvSlaveList");
                list.CurrentCell = list.Rows[0].Cells[1];

                // The selected row's address 0 leads to the zero-address read.
                Bus.Run(form, "buttonItem10_Click");

                Assert.Equal("0(Zero) Primary Address Read was Success ... ", dialogs.Messages.Last());
                var readings = Gui.Get<DataGridViewX>(form, "dgvSlaveList1");
                Assert.Equal(5, readings.RowCount);
                Assert.Equal("Cellar", readings.Rows[4].Cells[0].Value);
                Assert.Equal("10", readings.Rows[4].Cells[7].Value);
                // The fifth reading row is the state record, with value 10 from the meter's
                // seventh field.
                Assert.Equal("M-Bus/State", readings.Rows[4].Cells[8].Value);
                // The read also fills the slave list's second row with the meter's ID, state and
                // medium.
                Assert.Equal(new object[] { "34567890", "10 / No Flow", "16/Cold Water" },
                    new[] { list.Rows[1].Cells[3].Value, list.Rows[1].Cells[4].Value, list.Rows[1].Cells[7].Value });
            }
        }

        [Fact]
        public void SendIsRefusedForAnEmptyBoxOrWhileTheBusIsBusy()
        {
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                Gui.Get<TextBoxX>(form, "txtTelegram1").Text = "";
                Gui.Click(form, "btnSend1_Click");
                Assert.StartsWith("No Telegram to Send!...", dialogs.Messages.Last());

                Gui.Get<TextBoxX>(form, "txtTelegram1").Text = "10 40 01 41 16";
                // Enabling the stop button alone makes the send handler treat the bus as busy, and
                // nothing reaches the log.
                Gui.Get<DevComponents.DotNetBar.ButtonX>(form, "btn6").Enabled = true;
                Gui.Click(form, "btnSend1_Click");
                Assert.StartsWith("Some Other Polling is going on !...", dialogs.Messages.Last());
                Assert.Equal("", Gui.Get<RichTextBox>(form, "txtLog1").Text);
            }
        }
    }
}
