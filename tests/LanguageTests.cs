/*
 * Switches the interface language through the list and the set-language button. The test checks
 * that tab, button and menu texts change and that the choice is written to the saved settings. It
 * then puts back index 2, whose texts are English, for later runs.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using WELLARIO;
using Xunit;

namespace MBusReader.Tests
{
    public class LanguageTests
    {
        static object SavedLanguage()
        {
            // The settings class is reached by its type name and its static Default property
            // through reflection; Language comes back as a boxed byte.
            object settings = typeof(frmWellaRio).Assembly.GetType("MBus_Reader.Properties.Settings").GetProperty("Default").GetValue(null);
            return settings.GetType().GetProperty("Language").GetValue(settings);
        }

        [Fact]
        public void SetLanguageRelabelsTheWindowAndIsSaved()
        {
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form) { Answer = text => "Yes" })
            {
                var languages = Gui.Get<ListBox>(form, "listBox1");
                // The finally block restores index 2 even when an assertion fails, because the
                // saved choice outlives this test.
                try
                {
                    languages.SelectedIndex = 5;
                    Gui.Click(form, "btnSetLanguage_Click");

                    Assert.Equal("Lesen", Gui.Get<SuperTabItem>(form, "superTabItem2").Text);
                    Assert.Equal("Suchen", Gui.Get<ButtonX>(form, "btn1").Text);
                    Assert.Equal("Knoten lesen", Gui.Get<ToolStripMenuItem>(form, "readSlaveToolStripMenuItem").Text);
                    Assert.Equal((byte)5, SavedLanguage());
                }
                finally
                {
                    languages.SelectedIndex = 2;
                    Gui.Click(form, "btnSetLanguage_Click");
                }
                Assert.Equal("Read", Gui.Get<SuperTabItem>(form, "superTabItem2").Text);
                Assert.Equal((byte)2, SavedLanguage());
            }
        }
    }
}
