/*
 * Opens the main form with no registration and checks the demo start state: the licence panel and
 * serial number, the demo limit text, both grids' column counts and the empty COM port list. It
 * then selects three tabs in turn, pumping messages after each so the selection takes effect.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace MBusReader.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheMainWindowInDemoMode()
        {
            using (var form = Gui.Start())
            {
                var licence = Gui.Get<ExpandablePanel>(form, "expPanel1");
                Assert.True(licence.Visible);
                Assert.Equal("Demo Version (Get Registered..)", licence.TitleText);
                // Only the serial number's format, eight uppercase hex digits, is checked, not its
                // value.
                Assert.Matches("Serial Number: [0-9A-F]{8}", Gui.Get<TextBoxX>(form, "txtActivationCode").Text);
                Assert.Contains("TCP Slaves - 50 Nos with Demo Version", Gui.Get<Label>(form, "label25").Text);
                Assert.Equal(10, Gui.Get<DataGridViewX>(form, "dgvSlaveList").ColumnCount);
                // The fourteen columns match the fourteen header fields of the CSV export.
                Assert.Equal(14, Gui.Get<DataGridViewX>(form, "dgvSlaveList1").ColumnCount);
                Assert.Equal("NO COM FOUND", Gui.Get<ComboBox>(form, "cmbComport").Text);

                var tabs = Gui.Get<SuperTabControl>(form, "superTabControl1");
                foreach (string name in new[] { "superTabItem2", "superTabItem6", "superTabItem1" })
                {
                    var tab = Gui.Get<SuperTabItem>(form, name);
                    tabs.SelectedTab = tab;
                    Gui.Pump(20);
                    Assert.True(tab.IsSelected);
                }
            }
        }
    }
}
