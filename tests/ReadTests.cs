/*
 * Drives the main form's read handlers against a simulated bus of meters and checks the readings
 * grid, the log and the connection afterwards. Each test builds the bus from colon-separated meter
 * descriptions, connects the form to it and adds rows to the slave list. It then invokes a handler
 * by name, either through Bus.Run or through Gui.Click followed by pumping messages while the job
 * runs. Readings land in dgvSlaveList1 at five rows per answering meter, and a finished or stopped
 * job is expected to leave the TCP client disconnected.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace MBusReader.Tests
{
    public class ReadTests
    {
        /// <summary>
        /// Reads one column of every grid row as text; Convert.ToString turns a null cell into an
        /// empty string, which is why the error row's location compares as "".
        /// </summary>
        static string[] Column(DataGridViewX grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => System.Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        [Fact]
        public void ReadTakesTheCheckedMetersByAddressOrIdAndMarksTheSilentOne()
        {
            // Hall answers at address 1, Roof at 2 and Cellar at 0, while no meter has address 7,
            // so the Gone row cannot be answered.
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300", "2:23456789:PAD:07:5550:215", "0:34567890:ELS:16:1000:190"))
            using (var form = Gui.Start())
            {
                bus.Connect(form);
                // The bool is the row's check box: Roof is left unchecked, so only Hall, Cellar
                // and Gone are read.
                Bus.AddRow(form, true, "Hall", "1", "12345678");
                Bus.AddRow(form, false, "Roof", "2", "23456789");
                Bus.AddRow(form, true, "Cellar", "0", "34567890");
                Bus.AddRow(form, true, "Gone", "7", "00000000");

                Bus.Run(form, "btn3_Click");

                var readings = Gui.Get<DataGridViewX>(form, "dgvSlaveList1");
                // Eleven rows: five each for Hall and Cellar, plus one error row for address 7.
                Assert.Equal(11, readings.RowCount);
                Assert.Equal(Enumerable.Repeat("Hall", 5).Concat(Enumerable.Repeat("Cellar", 5)).Concat(new[] { "" }), Column(readings, 0));
                // Column 4 holds the secondary ID; Cellar is read although its address is 0, and
                // the failed row keeps the ID from its list row.
                Assert.Equal(new[] { "12345678", "34567890", "00000000" }, Column(readings, 4).Distinct());
                // The meter value 12345678 is expected as 12345.678, and Cellar's 1000 as 1 in row
                // 5, its first reading row.
                Assert.Equal("12345.678", readings.Rows[0].Cells[7].Value);
                Assert.Equal("1", readings.Rows[5].Cells[7].Value);
                Assert.Equal("ELS", readings.Rows[5].Cells[5].Value);
                // The error row carries the address 7 in column 3 and **Error** in the value
                // column instead of a reading.
                Assert.Equal(new[] { "7", "**Error**" }, new[] { readings.Rows[10].Cells[3].Value, readings.Rows[10].Cells[7].Value });
                // Lines are matched by prefix so that whatever follows the address does not
                // matter; exactly two are expected.
                Assert.Equal(2, Gui.Get<RichTextBox>(form, "txtLog").Text.Split('\n').Count(l => l.StartsWith("No answer from address 7")));
                Assert.False(Gui.Get<System.Net.Sockets.TcpClient>(form, "MBUSTcpClient").Connected);
            }
        }

        [Fact]
        public void PollReadsAgainEachIntervalUntilStopped()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300"))
            using (var form = Gui.Start())
            {
                bus.Connect(form);
                // With append on, each poll adds five rows instead of replacing the grid, which is
                // what lets the counts 5 and then 10 prove a second read.
                Gui.Get<CheckBox>(form, "chkAppenddata").Checked = true;
                // A one-second interval keeps the second poll well within the ten-second wait.
                Gui.Get<TextBoxX>(form, "txtPollSec").Text = "1";
                Bus.AddRow(form, true, "Hall", "1", "12345678");
                var readings = Gui.Get<DataGridViewX>(form, "dgvSlaveList1");
                // Emptying the readings first makes the row count exactly five times the number of
                // polls.
                readings.Rows.Clear();

                // Gui.Click does not wait for the reads, so the test pumps messages until the
                // timer-driven rows arrive.
                Gui.Click(form, "btn4_Click");
                Assert.True(Gui.PumpUntil(() => readings.RowCount == 5, 10000));
                Assert.True(Gui.Get<bool>(form, "PollClicked"));
                // Between polls the connection stays open.
                Assert.True(Gui.Get<System.Net.Sockets.TcpClient>(form, "MBUSTcpClient").Connected);
                Assert.True(Gui.PumpUntil(() => readings.RowCount == 10, 10000));

                Gui.Click(form, "btn6_Click");
                // 2.5 seconds covers more than two intervals, so a row count still at 10 shows no
                // further poll fired after stop.
                Gui.Pump(2500);
                Assert.Equal(10, readings.RowCount);
                Assert.False(Gui.Get<Timer>(form, "TimerPoll").Enabled);
                Assert.True(Gui.Get<ButtonX>(form, "btn1").Enabled);
            }
        }

        [Fact]
        public void AnEmptyDelayStopsAJobBeforeTheConnectionOpens()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300"))
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                bus.Connect(form);
                Bus.AddRow(form, true, "Hall", "1", "12345678");
                var list = Gui.Get<DataGridViewX>(form, "dgvSlaveList");
                // Making a cell current selects row 0, the row the single-row handlers act on.
                list.CurrentCell = list.Rows[0].Cells[1];
                // Checked after each attempt: the stop button is disabled and there is no open
                // connection, so the job gave everything back.
                System.Action closed = () =>
                {
                    Assert.False(Gui.Get<ButtonX>(form, "btn6").Enabled);
                    Assert.False(Gui.Get<System.Net.Sockets.TcpClient>(form, "MBUSTcpClient").Connected);
                };
                var delay = Gui.Get<TextBoxX>(form, "txtWaitDelay");
                delay.Text = "";

                foreach (string handler in new[] { "btn3_Click", "buttonItem10_Click" })
                {
                    // These two handlers let the failure escape, and since they are invoked by
                    // reflection it arrives wrapped in TargetInvocationException.
                    Assert.Throws<TargetInvocationException>(() => Gui.Click(form, handler));
                    closed();
                }
                foreach (string handler in new[] { "readSlaveToolStripMenuItem_Click", "btnSearch_Click" })
                {
                    int shown = dialogs.Messages.Count;
                    // The row read and the search catch the failure instead and show exactly one
                    // message each.
                    Gui.Click(form, handler);
                    Assert.Equal(shown + 1, dialogs.Messages.Count);
                    closed();
                }
                Assert.Equal(1, list.RowCount);
            }
        }

        [Fact]
        public void StopEndsARunningRead()
        {
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300", "2:23456789:PAD:07:5550:215", "3:34567890:PAD:07:1000:190"))
            using (var form = Gui.Start())
            {
                // The delay slows the answers so that stop can land after the first meter's five
                // rows and before the second meter's.
                bus.Connect(form, delay: 300);
                Bus.AddRow(form, true, "A", "1", "12345678");
                Bus.AddRow(form, true, "B", "2", "23456789");
                Bus.AddRow(form, true, "C", "3", "34567890");
                var readings = Gui.Get<DataGridViewX>(form, "dgvSlaveList1");

                Gui.Click(form, "btn3_Click");
                Assert.True(Gui.PumpUntil(() => readings.RowCount == 5, 10000));
                Gui.Click(form, "btn6_Click");
                Gui.Pump(1500);

                // Still five rows after 1.5 seconds, so B and C were never read.
                Assert.Equal(5, readings.RowCount);
                Assert.False(Gui.Get<ButtonX>(form, "btn6").Enabled);
                Assert.True(Gui.Get<ButtonX>(form, "btn3").Enabled);
                Assert.False(Gui.Get<System.Net.Sockets.TcpClient>(form, "MBUSTcpClient").Connected);
            }
        }
    }
}
