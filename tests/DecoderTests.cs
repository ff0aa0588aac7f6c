/*
 * Exercises the form's M-Bus telegram decoder through its private ParseMBUSData method and the
 * fields it fills. These are the header strings, the flags _LenNotMatched and _ErrorOccured, and
 * the ^-separated record text in tempstring. Frame wraps a body into a long frame with correct
 * lengths and checksum, and Records splits tempstring back into seven-field records. The last two
 * tests reach the decoder through the parser button and the developer log window.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using WELLARIO;
using Xunit;

namespace MBusReader.Tests
{
    public class DecoderTests
    {
        // The example of DESIGN.md: meter 1, ID 12345678, PAD, water; volume, flow temperature,
        // a storage-1 date and error flags.
        const string Example = "68 21 21 68 08 01 72 78 56 34 12 24 40 01 07 55 00 00 00 0C 13 78 56 34 12 02 5A 2C 01 42 6C 01 11 01 FD 17 00 E1 16";

        /// <summary>A long frame around C, A, CI and data, with its L bytes and checksum.</summary>
        internal static string Frame(string body)
        {
            // Each space-separated pair is read as a hex byte; a double space or a token that is
            // not hex makes Convert.ToByte throw.
            byte[] bytes = body.Split(' ').Select(b => System.Convert.ToByte(b, 16)).ToArray();
            // The checksum is the sum of all body bytes kept to its low eight bits, so a sum of
            // 0x1A3 gives A3.
            int sum = bytes.Sum(b => b) & 0xFF;
            // L counts the body bytes and is written twice, as in the long-frame header. For
            // example "08 01" gives "68 02 02 68 08 01 09 16". A body over 255 bytes would need
            // three hex digits and give a malformed header.
            string length = bytes.Length.ToString("X2");
            return "68 " + length + " " + length + " 68 " + body + " " + sum.ToString("X2") + " 16";
        }

        static string[][] Records(frmWellaRio form)
        {
            // Every field in tempstring ends with ^. The check guards the TrimEnd below, which
            // drops that last separator so Split yields no empty field.
            string text = Gui.Get<string>(form, "tempstring");
            Assert.EndsWith("^", text);
            // Fields are numbered and grouped seven to a record by i / 7, so fields 0 to 6 form
            // record 0. Each field loses its label up to the first space, and a field with no
            // space keeps its whole text because IndexOf gives -1.
            return text.TrimEnd('^').Split('^').Select((field, i) => new { field, i }).GroupBy(x => x.i / 7)
                .Select(g => g.Select(x => x.field.Substring(x.field.IndexOf(' ') + 1)).ToArray()).ToArray();
        }

        static void Parse(frmWellaRio form, string hex)
        {
            // ParseMBUSData is private, so it is invoked by reflection with the hex text as its
            // only argument.
            Gui.Call(form, "ParseMBUSData", hex);
        }

        [Fact]
        public void ExampleFrameDecodesHeaderAndRecords()
        {
            using (var form = Gui.Start())
            {
                // The leading E5 and the trailing zero bytes show the parser finds the frame
                // inside the reply rather than only at its start.
                Parse(form, "E5 " + Example + " 00 00 00");

                Assert.Equal("1", Gui.Get<string>(form, "_priAddr"));
                Assert.Equal("12345678", Gui.Get<string>(form, "_secAddr"));
                Assert.Equal("PAD", Gui.Get<string>(form, "_man"));
                Assert.Equal("01", Gui.Get<string>(form, "_ver"));
                Assert.Equal("07/Water", Gui.Get<string>(form, "_medium"));
                // Error code 00 together with _LenNotMatched 0 and _ErrorOccured false is the
                // state of a sound frame whose records all decode.
                Assert.Equal("00", Gui.Get<string>(form, "_ErrorCode"));
                Assert.Equal((byte)0, Gui.Get<byte>(form, "_LenNotMatched"));
                Assert.False(Gui.Get<bool>(form, "_ErrorOccured"));
                var records = Records(form);
                Assert.Equal(4, records.Length);
                // Value, Unit, Description, Type, Module, St-No, Tariff
                Assert.Equal(new[] { "12345.678", "m³", "Volume", "Instant", "0", "0", "0" }, records[0]);
                Assert.Equal(new[] { "30", "°C", "FlowTemperature", "Instant", "0", "0", "0" }, records[1]);
                // The date record carries storage number 1, while every other record here has 0.
                Assert.Equal(new[] { "01-01-2008", "Date", "TimePoint", "Instant", "0", "1", "0" }, records[2]);
                Assert.Equal(new[] { "0", "-", "Error_Flag", "Instant", "0", "0", "0" }, records[3]);
            }
        }

        [Fact]
        public void DamagedFramesAreMarkedButTheirHeaderIsRead()
        {
            using (var form = Gui.Start())
            {
                // Only the checksum byte before the closing 16 changes. The frame is flagged, yet
                // the secondary address is still read from its header.
                Parse(form, Example.Replace("E1 16", "E2 16"));
                Assert.Equal((byte)1, Gui.Get<byte>(form, "_LenNotMatched"));
                Assert.Equal("12345678", Gui.Get<string>(form, "_secAddr"));

                // Now the second L byte disagrees with the first. The flag is set again, and the
                // manufacturer is still decoded.
                Parse(form, Example.Replace("68 21 21 68", "68 21 20 68"));
                Assert.Equal((byte)1, Gui.Get<byte>(form, "_LenNotMatched"));
                Assert.Equal("PAD", Gui.Get<string>(form, "_man"));
            }
        }

        [Fact]
        public void NoFrameLeavesEverythingEmpty()
        {
            using (var form = Gui.Start())
            {
                // Each round first parses the sound Example so the fields are filled. It then
                // checks that an empty reply, a lone E5 or only zeros clears them, instead of
                // leaving the previous meter's values behind.
                foreach (string reply in new[] { "", "E5", "00 00 00 00 00 00" })
                {
                    Parse(form, Example);
                    Parse(form, reply);
                    Assert.Equal("", Gui.Get<string>(form, "_priAddr"));
                    Assert.Equal("", Gui.Get<string>(form, "_secAddr"));
                    Assert.Equal("", Gui.Get<string>(form, "_medium"));
                    Assert.Equal("", Gui.Get<string>(form, "tempstring"));
                    // Having no frame at all sets the same flag as a damaged frame.
                    Assert.Equal((byte)1, Gui.Get<byte>(form, "_LenNotMatched"));
                }
            }
        }

        [Fact]
        public void UndecodableRecordSkipsTheRest()
        {
            using (var form = Gui.Start())
            {
                // The second record has the manufacturer-specific VIF 7F, which has no table entry.
                Parse(form, Frame("08 05 72 01 00 00 00 24 40 01 07 01 10 00 00 01 13 05 01 7F 09 01 13 07"));

                // The frame itself is sound (_LenNotMatched 0); only a record failed, which
                // _ErrorOccured and error code 10 report.
                Assert.True(Gui.Get<bool>(form, "_ErrorOccured"));
                Assert.Equal((byte)0, Gui.Get<byte>(form, "_LenNotMatched"));
                Assert.Equal("10", Gui.Get<string>(form, "_ErrorCode"));
                var records = Records(form);
                // Decoding stops at the failing record, so the record after it is lost as well,
                // and only the first volume is listed.
                Assert.Single(records);
                Assert.Equal("0.005", records[0][0]);
            }
        }

        [Fact]
        public void BcdAndSignedIntegerRecordsAreScaled()
        {
            using (var form = Gui.Start())
            {
                // Energy 10^3 Wh, 6-digit BCD 123456; volume flow 10^-3 m³/h (its unit "m^3/h" loses the
                // separator ^), 4-byte integer -1000;
                // a BCD with F in its highest digit is negative; one record of storage 5, tariff 2.
                Parse(form, Frame("08 02 72 01 00 00 00 24 40 01 04 01 00 00 00 0B 06 56 34 12 04 3B 18 FC FF FF 0A 5B 45 F1 EC 22 13 07 00 00 00"));

                var records = Records(form);
                // The BCD value 123456 scaled by 10^3 gives 123456 × 1000 = 123456000.
                Assert.Equal(new[] { "123456000", "Wh", "Energy" }, records[0].Take(3));
                // -1000 × 10^-3 gives -1. The unit's ^ becomes _ because ^ separates the fields of
                // tempstring.
                Assert.Equal(new[] { "-1", "m_3/h", "VolumeFlow" }, records[1].Take(3));
                // The F in the highest BCD digit turns the value negative, giving -145.
                Assert.Equal("-145", records[2][0]);
                // One record shows every field taken from its header: type Minimum, module 0,
                // storage 5, tariff 2.
                Assert.Equal(new[] { "0.007", "m³", "Volume", "Minimum", "0", "5", "2" }, records[3]);
            }
        }

        [Fact]
        public void BothDateTypesAndTheFdTableAreDecoded()
        {
            using (var form = Gui.Start())
            {
                // Type F: 15-03-2024 14:35; type G: 28-02-2023; FD 08: access number.
                Parse(form, Frame("08 03 72 01 00 00 00 24 40 01 07 01 00 00 00 04 6D 23 0E 0F 33 02 6C FC 22 01 FD 08 2A"));

                var records = Records(form);
                // The date and time of a type F record are joined by an underscore into one value.
                Assert.Equal(new[] { "15-03-2024_14:35", "Date&Time", "TimePoint" }, records[0].Take(3));
                Assert.Equal(new[] { "28-02-2023", "Date", "TimePoint" }, records[1].Take(3));
                // FD 08 is looked up in the extension table. 0x2A gives 42, with "-" as its unit.
                Assert.Equal(new[] { "42", "-", "Access_No" }, records[2].Take(3));
            }
        }

        [Fact]
        public void ParserButtonFillsTheReadingsGridOrReportsTelegramError()
        {
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                // dgvSlaveList1 is the readings grid that the parser button fills from the text in
                // textBox1.
                var readings = Gui.Get<DataGridViewX>(form, "dgvSlaveList1");
                Gui.Get<TextBox>(form, "textBox1").Text = Example;
                Gui.Click(form, "button1_Click_1");

                Assert.Equal("Telegram Parsed Sucessfully...!", dialogs.Messages.Last());
                // Five rows: the four records, then a last row for the meter's state. That row's
                // secondary ID column holds 12345678, its value is 00 and its description is
                // M-Bus/State.
                Assert.Equal(5, readings.RowCount);
                Assert.Equal("12345.678", readings.Rows[0].Cells[7].Value);
                Assert.Equal("Volume", readings.Rows[0].Cells[9].Value);
                Assert.Equal("12345678", readings.Rows[4].Cells[4].Value);
                Assert.Equal("00", readings.Rows[4].Cells[7].Value);
                Assert.Equal("M-Bus/State", readings.Rows[4].Cells[8].Value);

                // A lone E5 holds no frame, so the button reports a telegram error and the rows
                // from the earlier parse are gone.
                Gui.Get<TextBox>(form, "textBox1").Text = "E5";
                Gui.Click(form, "button1_Click_1");
                Assert.Equal("Telegram Error...!", dialogs.Messages.Last());
                Assert.Equal(0, readings.RowCount);
            }
        }

        [Fact]
        public void DeveloperLogShowsTheDecodedRecords()
        {
            using (var form = Gui.Start())
            using (var dialogs = new Dialogs(form))
            {
                // The flag is set before parsing so this decode is written to the developer log.
                Gui.Set(form, "_EnableDeveloperLog", true);
                Parse(form, Frame("08 09 72 98 76 54 32 24 40 01 07 01 00 00 00 0C 13 11 22 33 44"));
                string shown = null;
                // Inspect runs when Dialogs meets the program's own log window. That window must
                // hold exactly one TextBox, or Single throws.
                dialogs.Inspect = dialog => shown = dialog.Controls.OfType<TextBox>().Single().Text;

                Gui.Click(form, "btnOpenLog_Click");

                // The address bytes 98 76 54 32 are shown as ID 32547698. Likewise 11 22 33 44
                // become 44332211, scaled to 44332.211.
                Assert.Contains("ID 32547698", shown);
                Assert.Contains("Value 44332.211^Unit m³^Description Volume^", shown);
            }
        }
    }
}
