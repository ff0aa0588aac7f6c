using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WELLARIO;

namespace MBusReader.Tests
{
    /// <summary>
    /// Drives the main window as the program builds it: the handlers and fields are private, so
    /// they are reached by reflection; messages are pumped until an async handler has finished.
    /// </summary>
    internal static class Gui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The main window, created as Program.Main creates it and shown so Load runs.</summary>
        public static frmWellaRio Start()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new frmWellaRio();
            form.Show();
            Pump(200);
            return form;
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }

        /// <summary>Runs a control's handler as its event would.</summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static bool PumpUntil(Func<bool> done, int timeoutMilliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (done()) return true;
                Thread.Sleep(5);
            }
            return done();
        }
    }

    /// <summary>
    /// Answers the modal windows the program opens while it is open: message boxes (their text is
    /// kept in Messages; the button pressed is Answer's choice, else OK, else No), file dialogs
    /// (their own button, so the dialog's FileName is taken) and the program's own dialogs (shown
    /// to Inspect, then closed). A WinForms timer does it, so it runs inside their modal loops.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
        readonly HashSet<Form> handled = new HashSet<Form>();
        readonly Form owner;
        public readonly List<string> Messages = new List<string>();
        public Func<string, string> Answer = text => null;
        public Action<Form> Inspect = form => { };

        public Dialogs(Form owner)
        {
            this.owner = owner;
            timer.Tick += Tick;
            timer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            // A file dialog's window is shown again for its next use.
            handled.RemoveWhere(form => !form.Visible);
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form == owner || !form.Visible || handled.Contains(form)) continue;
                handled.Add(form);
                Type type = form.GetType();
                if (type.Name == "MessageBoxForm")
                {
                    string text = (string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    Messages.Add(text);
                    var buttons = form.Controls.OfType<Button>().ToList();
                    string choice = Answer(text);
                    Button press = buttons.FirstOrDefault(b => b.Text == choice) ?? buttons.FirstOrDefault(b => b.Text == "OK") ?? buttons.First(b => b.Text == "No");
                    press.PerformClick();
                }
                else if (type.Name == "DialogForm")
                    ((Button)form.AcceptButton).PerformClick();
                else
                {
                    Inspect(form);
                    form.Close();
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
