using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.AgM938x.Interop;

namespace MIMOTestPlan.Tests
{
    /// <summary>
    /// Drives the main window as a user does: a click raises the control's own Click event, so the
    /// handler that InitializeComponent wired runs. Message boxes are closed as they open and their
    /// texts kept in Boxes; a file dialog is answered with the next of Picks, or cancelled.
    /// </summary>
    sealed class FormDriver : IDisposable
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        public readonly MIMODemoProgram Form = new MIMODemoProgram();
        public readonly List<string> Boxes = new List<string>();
        public readonly Queue<string> Picks = new Queue<string>();
        readonly Timer boxCloser = new Timer { Interval = 20 };

        public FormDriver()
        {
            boxCloser.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Boxes.Add((string)box.GetType().GetField("msgbox_text", Members).GetValue(box));
                    box.Close();
                }
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
                {
                    Get<OpenFileDialog>("openFileDialog1").FileName = Picks.Count > 0 ? Picks.Dequeue() : "";
                    dialog.Close();
                }
            };
            boxCloser.Start();
        }

        public static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Members).GetValue(target);
        }

        public T Get<T>(string field)
        {
            return Field<T>(Form, field);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(MIMODemoProgram).GetMethod(method, Members).Invoke(Form, args);
        }

        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", Members).Invoke(control, new object[] { EventArgs.Empty });
        }

        public void Click(string control)
        {
            Click(Get<Control>(control));
        }

        public string[] Items(string listBox)
        {
            return Get<ListBox>(listBox).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        public AgM938xClass Vsg(int channel)
        {
            return (AgM938xClass)Form.M9381[channel];
        }

        /// <summary>Ticks Simulated Hardware (and Use 89600 VSA if asked), sets the channel count and presses Init.</summary>
        public void Init(int channels = 2, bool useVsa = false)
        {
            Get<NumericUpDown>("numChannelsControl").Value = channels;
            Get<CheckBox>("simulateBox").Checked = true;
            Get<CheckBox>("useVSACheckBox").Checked = useVsa;
            Click("initButton");
        }

        public void Dispose()
        {
            boxCloser.Stop();
            Form.Dispose();
        }
    }
}
