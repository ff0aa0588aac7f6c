/*
 * Checks that settings saved by SaveResource in one form are loaded by the next form: connection
 * choice, port, wait delay, baud rate and a telegram box. The second form is only started after
 * the first is disposed.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using Xunit;

namespace MBusReader.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsSavedByOneWindowAreRestoredByTheNext()
        {
            using (var form = Gui.Start())
            {
                Gui.Get<RadioButton>(form, "radioButton2").Checked = true;
                Gui.Get<IpAddressInput>(form, "ipAddressInput1").Value = "127.0.0.1";
                Gui.Get<TextBoxX>(form, "txtPortNo").Text = "10555";
                Gui.Get<TextBoxX>(form, "txtWaitDelay").Text = "900";
                // Index 5 of the baud list is expected to read back as 9600.
                Gui.Get<ComboBox>(form, "cmbBaudRate").SelectedIndex = 5;
                Gui.Get<TextBoxX>(form, "txtTelegram10").Text = "10 40 01 41 16";
                Gui.Call(form, "SaveResource");
            }
            using (var form = Gui.Start())
            {
                Assert.True(Gui.Get<RadioButton>(form, "radioButton2").Checked);
                // Restoring radioButton2 as checked is expected to leave panel1 disabled.
                Assert.False(Gui.Get<Panel>(form, "panel1").Enabled);
                Assert.Equal("10555", Gui.Get<TextBoxX>(form, "txtPortNo").Text);
                Assert.Equal("900", Gui.Get<TextBoxX>(form, "txtWaitDelay").Text);
                Assert.Equal("9600", Gui.Get<ComboBox>(form, "cmbBaudRate").Text);
                Assert.Equal("10 40 01 41 16", Gui.Get<TextBoxX>(form, "txtTelegram10").Text);
            }
        }
    }
}
