using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using MeterGateway;
using WELLARIO;

namespace MBusReader.Tests
{
    /// <summary>
    /// The meter stand-in on a free port of 127.0.0.1, and the main window set to reach it over
    /// TCP with short delays.
    /// </summary>
    internal sealed class Bus : IDisposable
    {
        public readonly Gateway Gateway;

        public Bus(params string[] meters)
        {
            Gateway = new Gateway(0, meters.Select(MeterGateway.Meter.Parse));
            Gateway.Start();
        }

        public void Dispose()
        {
            Gateway.Dispose();
        }

        public MeterGateway.Meter Meter(string secondaryId)
        {
            return Gateway.Meters.Single(m => m.SecondaryId == secondaryId);
        }

        public void Connect(frmWellaRio form, int delay = 60, int retries = 2)
        {
            Gui.Get<RadioButton>(form, "radioButton2").Checked = true;
            Gui.Get<IpAddressInput>(form, "ipAddressInput1").Value = "127.0.0.1";
            Gui.Get<TextBoxX>(form, "txtPortNo").Text = Gateway.Port.ToString();
            Gui.Get<TextBoxX>(form, "txtWaitDelay").Text = delay.ToString();
            Gui.Get<TextBoxX>(form, "txtWaitDelay1").Text = delay.ToString();
            Gui.Get<ComboBox>(form, "cmbRetry").Text = retries.ToString();
            Gui.Get<CheckBox>(form, "chkAppenddata").Checked = false;
            Gui.Get<CheckBox>(form, "chkMFID").Checked = false;
        }

        /// <summary>A meter list row: check, location, primary address, secondary ID, rest as a search lists it.</summary>
        public static void AddRow(frmWellaRio form, bool check, string location, string primary, string secondary)
        {
            Gui.Get<DataGridViewX>(form, "dgvSlaveList").Rows.Add(check, location, primary, secondary, "00 / ", "PAD", "01", "07/Water", "5", "127.0.0.1");
        }

        /// <summary>Runs a handler that starts bus work and pumps until the controls are given back.</summary>
        public static void Run(frmWellaRio form, string handler, int timeoutMilliseconds = 30000)
        {
            Gui.Click(form, handler);
            var stop = Gui.Get<DevComponents.DotNetBar.ButtonX>(form, "btn6");
            if (!Gui.PumpUntil(() => !stop.Enabled, timeoutMilliseconds))
                throw new TimeoutException(handler + " did not end");
            Gui.Pump(50);
        }
    }
}
