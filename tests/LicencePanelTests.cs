/*
 * Drives the licence panel. Copying puts the activation code on the clipboard. Pasting refuses
 * that same code but accepts other text into the key box. Activating refuses the key, and
 * deactivating asks exactly once for confirmation and leaves the window open.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace MBusReader.Tests
{
    public class LicencePanelTests
    {
        [Fact]
        public void LicencePanelCopiesTheCodeAndRefusesEveryKey()
        {
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form) { Answer = text => "Yes" })
            {
                var code = Gui.Get<TextBoxX>(form, "txtActivationCode");
                var key = Gui.Get<TextBoxX>(form, "txtProductKey");

                Gui.Click(form, "btnCopyCode_Click");
                // The test uses the system clipboard, so it shares the clipboard with anything
                // else running at the same time.
                Assert.Equal(code.Text, Clipboard.GetText());
                // The clipboard still holds the activation code just copied, so the paste is
                // refused and the key box stays empty.
                Gui.Click(form, "btnPastecode_Click");
                Assert.Equal("Activation Code cannot be Pasted, Process Terminated ... ", dialogs.Messages.Last());
                Assert.Equal("", key.Text);

                Clipboard.SetText("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY");
                Gui.Click(form, "btnPastecode_Click");
                Assert.Equal("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY", key.Text);
                // A pasted key enables Activate, and activation then refuses it.
                Assert.True(Gui.Get<Button>(form, "btnActivate").Enabled);
                Gui.Click(form, "btnActivate_Click");
                Assert.StartsWith("Invalid Product Key or Mismatch ... ", dialogs.Messages.Last());

                // Counting first lets the next check see only the boxes opened by deactivate: a
                // single confirmation, answered Yes.
                int shown = dialogs.Messages.Count;
                Gui.Click(form, "btnDeactivate_Click");
                Assert.Equal(new[] { "Are you sure to Upgrade or Deactivate the License.. ? " }, dialogs.Messages.Skip(shown));
                Assert.False(form.IsDisposed);
            }
        }
    }
}
