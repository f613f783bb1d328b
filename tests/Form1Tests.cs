/*
 * Exercises Form1 through the Ui helper. Each test opens the task manager, plus other programs'
 * windows or plain forms where needed. It then clicks buttons and menu items by field name, ticks
 * the timer directly, and answers modal dialogs from a polling timer. The checks cover placement
 * on start, running a new task, always-on-top, Exit, update speed and the About box. Every Ui is
 * disposed at the end, so the windows it opened do not reach later tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TaskManager.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Starts with one other program's window open. Right after Start the list is still empty,
        /// so filling it is left to the timer during the three-second pump.
        /// </summary>
        [Fact]
        public void StartCentresTheFormAndTheTimerFillsTheList()
        {
            using (var ui = new Ui())
            {
                ui.Program("Start Window");
                Form1 form = ui.Start();
                Assert.Empty(form.Windows);

                Ui.Pump(3000);

                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // Centred across the screen. Down the screen it is centred but never placed above
                // 20: a 600-high area and a 320-high form give 140, while a 200-high area gives
                // -60 and so 20.
                Assert.Equal((area.Width - form.Width) / 2, form.Left);
                Assert.Equal(Math.Max(20, (area.Height - form.Height) / 2), form.Top);
                List<string> rows = Ui.Get<ListBox>(form, "listBox1").Items.Cast<string>().ToList();
                // Row 0 is the column header, so there is one more row than there are windows.
                Assert.StartsWith(" App.", rows[0]);
                Assert.Equal(form.Windows.Count + 1, rows.Count);
                // The task manager lists its own window too.
                Assert.Contains("Start Window", Ui.Titles(form));
                Assert.Contains("Compact 2013 Task Manager", Ui.Titles(form));
            }
        }

        /// <summary>
        /// The first run uses an executable shell script that leaves a marker file. The second uses
        /// a file that is not a program and must produce exactly one error box.
        /// </summary>
        [Fact]
        public void NewTaskRunsTheChosenProgramOrSaysItCouldNot()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TaskManager.Tests");
            Directory.CreateDirectory(folder);
            string ran = Path.Combine(folder, "ran");
            string app = Path.Combine(folder, "app.exe");
            string junk = Path.Combine(folder, "junk.exe");
            File.Delete(ran);
            File.WriteAllText(app, "#!/bin/sh\ntouch " + ran + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + app).WaitForExit();
            File.WriteAllText(junk, "not a program");
            using (var ui = new Ui())
            {
                Form1 form = ui.Start();
                var said = new List<string>();
                string chosen = null;
                // Any modal box other than the Open dialog is read and dismissed. In the Open
                // dialog, the editable combo box takes the path and Open is clicked.
                Action<Form> user = box =>
                {
                    if (box.Text != "Open")
                    {
                        Ui.Ok(box, said);
                        return;
                    }
                    Ui.Controls(box).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = chosen;
                    Ui.Button(box, "Open").PerformClick();
                };
                using (Ui.Answer(user))
                {
                    chosen = app;
                    Ui.Click(form, "menuItem2");
                    // Waits up to 50 × 100 ms, five seconds in all, for the script to create the
                    // marker.
                    for (int i = 0; i < 50 && !File.Exists(ran); i++)
                    {
                        Thread.Sleep(100);
                    }
                    Assert.True(File.Exists(ran));
                    Assert.Empty(said);

                    chosen = junk;
                    // The button runs a program the same way as menuItem2.
                    Ui.Click(form, "btnNewTask");
                }
                Assert.StartsWith("Error: Could not run app. Original error: ", Assert.Single(said));
            }
        }

        /// <summary>
        /// menuItem5 starts checked. Unchecking it lets another form cover the task manager, and
        /// checking it again raises the task manager above that form.
        /// </summary>
        [Fact]
        public void AlwaysOnTopDecidesWhetherTheTimerRaisesTheForm()
        {
            using (var ui = new Ui())
            {
                Form1 form = ui.Start();
                Form cover = ui.Form("Cover Window");
                MenuItem item = Ui.Get<MenuItem>(form, "menuItem5");
                // True when the refreshed list puts the task manager's title ahead of the cover's.
                Func<bool> onTop = () =>
                {
                    Ui.Refresh(form);
                    List<string> titles = Ui.Titles(form);
                    return titles.IndexOf("Compact 2013 Task Manager") < titles.IndexOf("Cover Window");
                };
                Assert.True(item.Checked);
                Assert.True(onTop());

                Ui.Click(form, "menuItem5");
                cover.BringToFront();
                Assert.False(item.Checked);
                Assert.False(onTop());

                Ui.Click(form, "menuItem5");
                Assert.True(item.Checked);
                Assert.True(onTop());
            }
        }

        /// <summary>
        /// Runs Form1 on its own thread with its own message loop, so Exit can end Application.Run.
        /// The join fails the test if the loop has not ended within 20 seconds.
        /// </summary>
        [Fact]
        public void ExitEndsTheApplication()
        {
            Form1 form = null;
            var program = new Thread(() =>
            {
                form = new Form1();
                form.Shown += (s, e) => Ui.Click(form, "menuItem3");
                Application.Run(form);
            });
            program.Start();
            Assert.True(program.Join(20000));
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// Clicking each of the four speed items leaves exactly that item checked.
        /// </summary>
        [Fact]
        public void UpdateSpeedChecksOneItemAndKeepsRefreshingAtTheNewSpeed()
        {
            using (var ui = new Ui())
            {
                Form1 form = ui.Start();
                string[] items = { "menuItem9", "menuItem10", "menuItem11", "menuItem12" };
                foreach (string clicked in items)
                {
                    Ui.Click(form, clicked);
                    Assert.Equal(items.Select(i => i == clicked), items.Select(i => Ui.Get<MenuItem>(form, i).Checked));
                }

                // Stop is checked now.
                form.Windows.Clear();
                // With the last item checked, ten ticks do not refill the cleared list.
                Ui.Tick(form, 10);
                Assert.Empty(form.Windows);

                Ui.Click(form, "menuItem11");  // Low
                // After nine ticks at Low, switching to High lets three ticks refill the list.
                Ui.Tick(form, 9);
                Ui.Click(form, "menuItem9");   // High
                form.Windows.Clear();
                Ui.Tick(form, 3);
                Assert.NotEmpty(form.Windows);
            }
        }

        /// <summary>
        /// While the About box is modal, Form1 must be hidden and the box must show the assembly
        /// version and the program name. After OK, Form1 is visible again and its timer is back in
        /// its earlier enabled state.
        /// </summary>
        [Fact]
        public void AboutHidesTheTaskManagerUntilOk()
        {
            using (var ui = new Ui())
            {
                Form1 form = ui.Start();
                System.Windows.Forms.Timer timer = Ui.Get<System.Windows.Forms.Timer>(form, "timer1");
                bool enabled = timer.Enabled;
                string version = typeof(Form1).Assembly.GetName().Version.ToString();
                bool shown = false;
                using (Ui.Answer(box =>
                {
                    shown = box is AboutBox && !form.Visible && Ui.Controls(box).Any(c => c.Text.Contains(version))
                        && Ui.Controls(box).Any(c => c.Text == "Compact 2013 Task Manager");
                    Ui.Button(box, "OK").PerformClick();
                }))
                {
                    Ui.Click(form, "menuItem14");
                }
                Assert.True(shown);
                Assert.True(form.Visible);
                Assert.Equal(enabled, timer.Enabled);
            }
        }
    }
}
