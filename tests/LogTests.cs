/*
 * Covers the two logs of the window. The monitor log copies its selection, exports through
 * saveFileDialog1 with a version line first, clears, and then refuses to export. The telegram log
 * exports its text through saveFileDialog2. Each test writes into its own temporary folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MBusReader.Tests
{
    public class LogTests
    {
        [Fact]
        public void MonitorLogIsCopiedClearedAndExported()
        {
            // A GUID in the folder name keeps runs from meeting each other's exported files.
            string folder = Path.Combine(Path.GetTempPath(), "mbus-log-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                var log = Gui.Get<RichTextBox>(form, "txtLog");
                log.Text = "Tx-Buffer : 1040014116\nRx-Buffer : E5\nPort Closed..";
                // Selecting exactly the first line, 22 characters, shows that copy takes the
                // selection rather than the whole log.
                log.Select(0, 22);
                Gui.Click(form, "btnCopy_Click");
                Assert.Equal("Tx-Buffer : 1040014116", Clipboard.GetText());

                var save = Gui.Get<SaveFileDialog>(form, "saveFileDialog1");
                // Dialogs presses the save dialog's own button, so the file lands in this folder
                // and save.FileName afterwards names it.
                save.InitialDirectory = folder;
                Gui.Click(form, "exportToolStripMenuItem_Click");
                Assert.Contains("Log Exported Successfully!...", dialogs.Messages);
                string[] lines = File.ReadAllLines(save.FileName);
                // The log lines follow the header, so the last two lines of the file are the last
                // two log lines.
                Assert.StartsWith("Saved From MBus Reader Version ", lines[0]);
                Assert.Equal(new[] { "Rx-Buffer : E5", "Port Closed.." }, lines.Skip(lines.Length - 2));

                // Once the log is cleared, export shows a message instead of a success.
                Gui.Click(form, "btnClearAll_Click");
                Assert.Equal("", log.Text);
                Gui.Click(form, "exportToolStripMenuItem_Click");
                Assert.Equal("No Log Found to Export!...", dialogs.Messages.Last());
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TelegramLogIsExported()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mbus-telegram-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                Gui.Get<RichTextBox>(form, "txtLog1").Text = "Tx-Buffer : 107B017C16\nRx-Buffer : 68 21 21 68";
                var save = Gui.Get<SaveFileDialog>(form, "saveFileDialog2");
                save.InitialDirectory = folder;

                // The telegram log uses its own save dialog, and the file ends with the log text.
                Gui.Click(form, "exportToolStripMenuItem1_Click");

                Assert.Contains("Telegram Exported Successfully!...", dialogs.Messages);
                Assert.EndsWith("Rx-Buffer : 68 21 21 68", File.ReadAllText(save.FileName));
            }
            Directory.Delete(folder, true);
        }
    }
}
