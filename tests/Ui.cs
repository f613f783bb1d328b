using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share one X display and its stacking order.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaskManager.Tests
{
    /// <summary>
    /// Drives Form1 as a user would, and opens the other windows a test needs; Dispose closes them.
    /// </summary>
    sealed class Ui : IDisposable
    {
        private readonly List<Process> programs = new List<Process>();
        private readonly List<Form> forms = new List<Form>();

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Call(Form1 form, string handler, params object[] args)
        {
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>Clicks one of Form1's buttons or menu items.</summary>
        public static void Click(Form1 form, string control)
        {
            object c = Get<object>(form, control);
            c.GetType().GetMethod("PerformClick").Invoke(c, null);
        }

        public static void Tick(Form1 form, int times)
        {
            for (int i = 0; i < times; i++)
            {
                Call(form, "timer1_Tick", null, EventArgs.Empty);
            }
        }

        /// <summary>Lets the refresh in progress settle, as three timer ticks do, then clicks Refresh.</summary>
        public static void Refresh(Form1 form)
        {
            Tick(form, 3);
            Click(form, "btnRefresh");
        }

        public static List<string> Titles(Form1 form)
        {
            return form.Windows.Select(w => w.WindowText).ToList();
        }

        public static void Select(Form1 form, string title)
        {
            Get<ListBox>(form, "listBox1").SelectedIndex = Titles(form).IndexOf(title) + 1;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>While the returned timer runs, each modal window that opens is handed to the user.</summary>
        public static System.Windows.Forms.Timer Answer(Action<Form> user)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    user(box);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Reads a message box into said and clicks its OK button, or the one named.</summary>
        public static void Ok(Form box, List<string> said, string button = "OK")
        {
            said.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            Button(box, button).PerformClick();
        }

        public static Button Button(Control parent, string text)
        {
            return Controls(parent).OfType<Button>().First(b => b.Text == text);
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control inner in Controls(c))
                {
                    yield return inner;
                }
            }
        }

        public Form1 Start()
        {
            var form = new Form1();
            forms.Add(form);
            form.Show();
            Pump(200);
            return form;
        }

        public Form Form(string text, Form owner = null)
        {
            var form = new Form { Text = text, Owner = owner };
            forms.Add(form);
            form.Show();
            Pump(200);
            return form;
        }

        /// <summary>Another program's top-level window: xmessage, with this title and WM_CLASS name.</summary>
        public Process Program(string title, string name = null)
        {
            name = name ?? "xmessage" + programs.Count;
            Process program = Process.Start("xmessage", "-name " + name + " -title \"" + title + "\" test");
            programs.Add(program);
            for (int i = 0; i < 100 && Interop.FindWindowCE(name, title) == IntPtr.Zero; i++)
            {
                Thread.Sleep(50);
            }
            return program;
        }

        public void Dispose()
        {
            programs.Where(p => !p.HasExited).ToList().ForEach(p => p.Kill());
            forms.ForEach(f => f.Dispose());
            Pump(200);
        }
    }
}
