/*
 * Three button handlers each send one raw telegram typed into their own text box. Each refuses to
 * send if its box is empty or btn6 is enabled. Otherwise it sets up the serial port when
 * radioButton1 is checked, or the TCP port if not, reads both wait delays into form fields, strips
 * spaces and passes the text to SendRawTelegramBUS with mode 3. Any exception along the way is
 * shown in an error box. The Dispose override releases the designer component container.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.IO.Ports;
using System.Xml.XPath;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace WELLARIO
{
    public partial class frmWellaRio : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sends txtTelegram8's contents; the early returns leave the port untouched when there is
        /// nothing to send or another polling run is active.
        /// </summary>
        private void btnSend6_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (txtTelegram8.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram8.Focus();
                    return;
                }
                // An enabled btn6 is taken as another polling run in progress, so the raw send is
                // refused rather than sharing the port with it.
                if (btn6.Enabled == true)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine + "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);

                // Convert.ToInt32 throws a FormatException on empty or non-numeric delay text; the
                // catch below turns that into a message box and nothing is sent.
                _WaitDelay = System.Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = System.Convert.ToInt32(txtWaitDelay1.Text);
               
                // Only space characters are removed, so "10 40 FE 16" becomes "1040FE16"; tabs or
                // line breaks stay in the string.
                string RawInput = txtTelegram8.Text.Replace(" ", "");
                txtTelegram8.Focus();
                // The send runs only when _PortError is zero after the port setup call above.
                if (_PortError == 0)
                    SendRawTelegramBUS(RawInput, 3);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void btnSend7_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This handler follows the same order of checks, setup and send, but reads
                // txtTelegram9.
                if (txtTelegram9.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram9.Focus();
                    return;
                }
                if (btn6.Enabled == true)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine + "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);

                // The delays are read again on every click, so edits to the delay boxes take
                // effect on the next send.
                _WaitDelay = System.Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = System.Convert.ToInt32(txtWaitDelay1.Text);
              
                string RawInput = txtTelegram9.Text.Replace(" ", "");
                txtTelegram9.Focus();
                if (_PortError == 0)
                    SendRawTelegramBUS(RawInput, 3);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// The same steps again for txtTelegram10; a change to the checks or the send mode has to
        /// be made in all three handlers to keep them alike.
        /// </summary>
        private void btnSend8_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (txtTelegram10.Text == "")
                {
                    MessageBox.Show("No Telegram to Send!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTelegram10.Focus();
                    return;
                }
                if (btn6.Enabled == true)
                {
                    MessageBox.Show("Some Other Polling is going on !..." + Environment.NewLine + "Operation Terminated ! Stop Other Polling and Send Telegram.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);

                _WaitDelay = System.Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = System.Convert.ToInt32(txtWaitDelay1.Text);
               
                string RawInput = txtTelegram10.Text.Replace(" ", "");
                txtTelegram10.Focus();
                if (_PortError == 0)
                    SendRawTelegramBUS(RawInput, 3);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVariables._ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region Designer Generated Code



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose call, where disposing
            // is true, not on the finalizer path; base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
