/*
 * Checks Form1's window list against real top-level windows: xmessage programs started through
 * Ui.Program and plain forms from Ui.Form. The tests cover the row format, which windows are left
 * out, console numbering, and End Task with its confirmation and failure boxes. They also cover
 * Switch To, by button and by the Enter key, and hiding and showing the start bar, which is
 * inspected with xwininfo. Lists are refreshed through Ui.Refresh or the View > Refresh Now item
 * before they are read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TaskManager.Tests
{
    public class WindowListTests
    {
        /// <summary>
        /// Each row is a space, the title cut or padded to 30 characters, two spaces, then 0x and
        /// the handle in lowercase hex padded to 8.
        /// </summary>
        [Fact]
        public void RefreshListsEachWindowWithItsHandle()
        {
            const string title = "A Window Whose Title Is Longer Than Thirty";
            using (var ui = new Ui())
            {
                ui.Program(title);
                Form1 form = ui.Start();
                Ui.Click(form, "menuItem7");  // View > Refresh Now

                List<string> rows = Ui.Get<ListBox>(form, "listBox1").Items.Cast<string>().ToList();
                Assert.Equal(" " + "App.".PadRight(30) + "  Win Handle", rows[0]);
                Assert.Equal(form.Windows.Count + 1, rows.Count);
                Form1.WindowDetail window = form.Windows.Single(w => w.WindowText == title);
                // For example, a handle of 0x1a2b appears as "0x1a2b" followed by four spaces.
                Assert.Contains(" " + title.Substring(0, 30) + "  0x" + ((long)window.Handle).ToString("x").PadRight(8), rows);

                // A program started after the first refresh appears after the next one.
                Process later = ui.Program("Later Window");
                Ui.Refresh(form);
                Assert.Contains("Later Window", Ui.Titles(form));

                // The last row is selected, its window is closed and the list is refreshed.
                // Selecting the header row must then leave nothing selected.
                ListBox list = Ui.Get<ListBox>(form, "listBox1");
                list.SelectedIndex = list.Items.Count - 1;
                later.Kill();
                later.WaitForExit();
                Ui.Pump(200);
                Ui.Refresh(form);
                list.SelectedIndex = 0;  // the header
                Assert.Equal(-1, list.SelectedIndex);
            }
        }

        /// <summary>
        /// The list leaves out a form that has an owner, the one-character title, a title
        /// containing '!', and the TaskBar and Desktop titles. The owner form itself stays.
        /// </summary>
        [Fact]
        public void RefreshLeavesOutOwnedOddAndShellWindowsAndNumbersConsoles()
        {
            using (var ui = new Ui())
            {
                ui.Form("Owned Window", ui.Form("Owner Window"));
                foreach (string title in new[] { "Q", "Odd!Title", "TaskBar", "Desktop", "Console", "Plain Window", "Console" })
                {
                    ui.Program(title);
                }
                Form1 form = ui.Start();
                Ui.Refresh(form);

                List<string> titles = Ui.Titles(form);
                Assert.Contains("Owner Window", titles);
                Assert.Contains("Plain Window", titles);
                Assert.Empty(titles.Intersect(new[] { "Owned Window", "Q", "Odd!Title", "TaskBar", "Desktop" }));
                // Windows titled Console get numbered suffixes in list order.
                Assert.Equal(new[] { "Console-1", "Console-2" }, titles.Where(t => t.StartsWith("Console")));

                // Ending Console-1 and then opening another Console gives Console-2 and Console-3.
                // The remaining console keeps its number and the new one takes the next number.
                var said = new List<string>();
                using (Ui.Answer(box => Ui.Ok(box, said)))
                {
                    Ui.Select(form, "Console-1");
                    Ui.Click(form, "btnEndTask");
                }
                ui.Program("Console");
                Ui.Refresh(form);
                Assert.Equal(new[] { "Console-2", "Console-3" }, Ui.Titles(form).Where(t => t.StartsWith("Console")));
            }
        }

        /// <summary>
        /// End Task with nothing selected shows no box. With a selection it asks first, and only OK
        /// closes the window.
        /// </summary>
        [Fact]
        public void EndTaskClosesTheSelectedWindow()
        {
            using (var ui = new Ui())
            {
                Process closing = ui.Program("Closing Window");
                Process gone = ui.Program("Gone Window");
                Form1 form = ui.Start();
                Ui.Refresh(form);
                var said = new List<string>();
                string button = "Cancel";
                using (Ui.Answer(box => Ui.Ok(box, said, button)))
                {
                    Ui.Click(form, "btnEndTask");
                    Assert.Empty(said);

                    Ui.Select(form, "Closing Window");
                    Ui.Click(form, "btnEndTask");
                    // After Cancel, the program is still running a second later.
                    Assert.False(closing.WaitForExit(1000));
                    button = "OK";
                    Ui.Select(form, "Closing Window");
                    Ui.Click(form, "btnEndTask");
                    Assert.True(closing.WaitForExit(5000));
                    Assert.Equal(Enumerable.Repeat("Do you want to close this app: Closing Window ?", 2), said);

                    // When the window is already gone as End Task runs, the last box shown is the
                    // failure message.
                    Ui.Select(form, "Gone Window");
                    gone.Kill();
                    gone.WaitForExit();
                    Ui.Pump(200);
                    Ui.Click(form, "btnEndTask");
                }
                Assert.Equal("Could close app for window Gone Window", said.Last());
                Ui.Refresh(form);
                Assert.DoesNotContain("Closing Window", Ui.Titles(form));
            }
        }

        /// <summary>
        /// Switch To makes the selected form the active one and moves it ahead of the other form in
        /// the refreshed list. Pressing Enter in the list does the same.
        /// </summary>
        [Fact]
        public void SwitchToRaisesAndFocusesTheSelectedWindow()
        {
            using (var ui = new Ui())
            {
                Form first = ui.Form("First Window");
                Form second = ui.Form("Second Window");
                Form1 form = ui.Start();
                Ui.Refresh(form);

                Ui.Select(form, "First Window");
                Ui.Click(form, "btnSwitchTo");
                Ui.Pump(300);
                Assert.Same(first, Form.ActiveForm);
                Ui.Refresh(form);
                List<string> titles = Ui.Titles(form);
                Assert.True(titles.IndexOf("First Window") < titles.IndexOf("Second Window"));

                Ui.Select(form, "Second Window");
                Ui.Call(form, "listBox1_KeyPress", null, new KeyPressEventArgs('\r'));
                Ui.Pump(300);
                Assert.Same(second, Form.ActiveForm);
            }
        }

        /// <summary>
        /// The start bar here is an xmessage whose WM_CLASS name is HHTaskBar, found by that class
        /// with any title.
        /// </summary>
        [Fact]
        public void StartBarIsHiddenThenShownAtTheTop()
        {
            using (var ui = new Ui())
            {
                ui.Program("Start", "HHTaskBar");
                Form1 form = ui.Start();
                IntPtr bar = Interop.FindWindowCE("HHTaskBar", null);
                Func<string> info = () =>
                {
                    Process xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-id " + bar) { UseShellExecute = false, RedirectStandardOutput = true });
                    return xwininfo.StandardOutput.ReadToEnd();
                };

                // Hiding unmaps the bar. Showing maps it again at the screen's top-left corner,
                // 240 wide and 26 high.
                form.HideStartBar();
                Assert.Contains("Map State: IsUnMapped", info());

                form.ShowStartBar();
                string shown = info();
                Assert.Contains("Map State: IsViewable", shown);
                Assert.Contains("Absolute upper-left X:  0\n", shown);
                Assert.Contains("Absolute upper-left Y:  0\n", shown);
                Assert.Contains("Width: 240\n", shown);
                Assert.Contains("Height: 26\n", shown);
            }
        }
    }
}
