/*
 * Checks the connection settings of the main window. Choosing serial or TCP enables one settings
 * panel and hides a menu item under TCP. The test-connect handler reports success against a local
 * meter bus and failure against a port with no listener, in both a message box and the status
 * label. Without a COM port, saving and the serial test are refused with messages.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace MBusReader.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void SerialOrTcpEnablesItsPanel()
        {
            using (var form = Gui.Start())
            {
                // Bus.Connect checks radioButton2 to reach the meters over TCP, so this is the
                // other choice, and only panel1 stays enabled.
                Gui.Get<RadioButton>(form, "radioButton1").Checked = true;
                Assert.True(Gui.Get<Panel>(form, "panel1").Enabled);
                Assert.False(Gui.Get<Panel>(form, "panel3").Enabled);
                Assert.True(Gui.Get<ToolStripMenuItem>(form, "setSecondaryIDViaPrimaryAddressToolStripMenuItem").Available);

                Gui.Get<RadioButton>(form, "radioButton2").Checked = true;
                Assert.False(Gui.Get<Panel>(form, "panel1").Enabled);
                Assert.True(Gui.Get<Panel>(form, "panel3").Enabled);
                // Available false takes the item out of the menu entirely, not just greys it out,
                // whenever TCP is chosen.
                Assert.False(Gui.Get<ToolStripMenuItem>(form, "setSecondaryIDViaPrimaryAddressToolStripMenuItem").Available);
            }
        }

        [Fact]
        public void TestConnectReportsSuccessOrTheFailure()
        {
            // Port 0 lets the system pick a free loopback port. Stopping the listener at once
            // leaves a port number that had a listener a moment ago and now has none, so the
            // second connect attempt fails.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            using (var bus = new Bus("1:12345678:PAD:07:12345678:300"))
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                bus.Connect(form);
                Gui.Click(form, "btnTestConnect1_Click");
                // Messages.Last is the text of the latest message box that Dialogs answered. The
                // spelling must match the program's text exactly.
                Assert.Equal("TCP Connection Sucessfull !", dialogs.Messages.Last());
                Assert.Equal("TCP Port Connected...", Gui.Get<Label>(form, "lblPortStatus").Text);

                // Only the port changes and TCP stays chosen, so the same handler now fails and
                // the status label follows the latest attempt, not the earlier success.
                Gui.Get<TextBoxX>(form, "txtPortNo").Text = closedPort.ToString();
                Gui.Click(form, "btnTestConnect1_Click");
                Assert.StartsWith("TCP Connection Error: ", dialogs.Messages.Last());
                Assert.Equal("TCP Port Failure...", Gui.Get<Label>(form, "lblPortStatus").Text);
            }
        }

        [Fact]
        public void WithoutComPortSaveAndSerialTestAreRefused()
        {
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                Gui.Get<RadioButton>(form, "radioButton1").Checked = true;
                // This holds only on a machine with no serial ports, where the combo shows this
                // text and the connect button stays disabled.
                Assert.Equal("NO COM FOUND", Gui.Get<ComboBox>(form, "cmbComport").Text);
                Assert.False(Gui.Get<Button>(form, "btnConnect").Enabled);

                // Both refusals are matched by prefix, because the program's messages go on after
                // these words.
                Gui.Click(form, "button1_Click");
                Assert.StartsWith("COM Not Found and Cannot be Saved... ", dialogs.Messages.Last());
                Gui.Click(form, "btnTestConnect1_Click");
                Assert.StartsWith("COM Not Found and Cannot Connect to Port... ", dialogs.Messages.Last());
            }
        }
    }
}
