/*
 * Lists the system's top-level titled windows in a list box and lets the user switch to them,
 * close them or launch new programs. RefreshList clears the Windows list and the list box, then
 * has EnumWindows call WndEnumProc for each window. Each accepted window is appended to Windows
 * and shown as a padded row, so list row n matches Windows[n - 1] behind a header row. A
 * one-second timer drives automatic refreshes, and InRefresh and RefreshTicks block a new refresh
 * until the timer has counted past the last enumeration callback. Console windows titled "Console"
 * are numbered in enumeration order, skipping numbers recorded in DeletedConsoles when End Task
 * closes one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace TaskManager
{
    public class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnEndTask;
        private System.Windows.Forms.Button btnSwitchTo;
        private System.Windows.Forms.Button btnNewTask;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabApplications;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.MenuItem menuItem14;
        
        /// <summary>
        /// Parallel to the list box rows after the header: Windows[i] backs row i + 1 and keeps the
        /// full label, even when the row text is cut to WindowTextLength.
        /// </summary>
        public List<WindowDetail> Windows;
        /// <summary>
        /// Console numbers closed through End Task; WndEnumProc skips them when numbering. Example:
        /// once Console-1 is closed, the console that was Console-2 is still counted from 2 and
        /// keeps its label.
        /// </summary>
        private List<int> DeletedConsoles = new List<int>();
        
        #region Native
        
        /// <summary>
        /// Column width of the title in each list row; longer titles are cut and shorter ones
        /// padded so the handle column lines up.
        /// </summary>
        private const Int32 WindowTextLength = 30;
        
        /// <summary>
        /// Numbering state for console windows, reset by each RefreshList; wasConsole is true when
        /// the previous accepted window was a console.
        /// </summary>
        int ConsoleCount;
        private bool wasConsole;
        
        public Form1()
        {
            InitializeComponent();
            Windows = new List<WindowDetail>();
        }
        
        private void menuItem3_Click_1(object sender, EventArgs e)
        {
            Application.Exit();
        }
        
        private void menuItem2_Click(object sender, EventArgs e)
        {
            RunNewTask();
        }
        
        /// <summary>
        /// Starts the chosen .exe without waiting for it. A failed start is reported in a message
        /// box rather than thrown.
        /// </summary>
        private void RunNewTask()
        {
            OpenFileDialog dlgOpenApplication = new OpenFileDialog();
            dlgOpenApplication.InitialDirectory = "\\Windows\\";
            dlgOpenApplication.Filter = "All apps (*.exe)|*.exe";
            dlgOpenApplication.FilterIndex = 1;
            dlgOpenApplication.FileName = "";
            
            var result = dlgOpenApplication.ShowDialog();
            if (result == DialogResult.OK)  // Test result.
            {
                try
                {
                    string file = dlgOpenApplication.FileName;
                    Process process = new Process();
                    process.EnableRaisingEvents = false;
                    process.StartInfo.FileName = file;
                    process.Start();
                    // Disposing the Process object releases only the object; the started program
                    // keeps running.
                    process.Dispose();
                    // pause in order to allow time for new program to create its window
                    PauseForm(250);
                    SetListBox1ItemIndex(-1);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: Could not run app. Original error: " + ex.Message);
                }

                return;
            }
        }
        
        /// <summary>
        /// Blocks the UI thread for the given milliseconds with the form disabled so no input is
        /// taken during the wait. It then clears the selection, which also resets
        /// WindowListCurrentIndex to -1, and repaints.
        /// </summary>
        private void PauseForm(int time)
        {
            this.Enabled = false;
            Thread.Sleep(time);
            this.Enabled = true;

            SetListBox1ItemIndex(-1);

            this.Refresh();
        }
        
        
        private void btnNewTask_Click(object sender, EventArgs e)
        {
            RunNewTask();
        }
        
        /// <summary>
        /// Asks before posting a close message to the selected window. The message is only queued,
        /// so the form pauses afterwards to give the window time to go away.
        /// </summary>
        private void btnEndTask_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex == -1)
            {
                return;
            }
            
            // Row 0 is the header, so list row n maps to Windows[n - 1].
            int j = listBox1.SelectedIndex - 1;
            string winText = Windows[j].WindowText;
            string txt = winText;
            int num=-1;
            
            if (winText.Contains("Console"))
            {
                // It is a console, so the number follows "Console-"
                string num_str = winText.Substring(("Console-").Length);
                // Example: "Console-3" leaves "3", giving num 3; if the rest does not parse, num
                // stays -1 and that is the value recorded.
                try
                {
                    num = int.Parse(num_str);
                }
                catch (Exception ){}
                  
                txt = "Console";
            }
            IntPtr handle = Windows[j].Handle;
            // The window is raised before the prompt so the user can see which app will be closed.
            Interop.SetForegroundWindow(handle);
            if (MessageBox.Show("Do you want to close this app: " + winText + " ?", "", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            // Close window gracefully (WM_CLOSE)
            bool ret = Interop.PostMessage(handle, 16u, IntPtr.Zero, IntPtr.Zero);
            if (!ret)
            {
                MessageBox.Show("Could close app for window " + winText);
                return;
            }
            // The console number is remembered only after the close message was posted, so later
            // numbering skips it.
            if (txt == "Console")
            {
                DeletedConsoles.Add(num);
            }
            
            // pause in order to allow time for window/task to close
            PauseForm(250);
        }
        
        /// <summary>
        /// Raises the selected window when it has a nonzero handle; pressing Enter in the list box
        /// also calls this.
        /// </summary>
        private void btnSwitchTo_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex == -1)
            {
                return;
            }

            int index = listBox1.SelectedIndex - 1;
            IntPtr _handle = Windows[index].Handle;
            if (_handle != IntPtr.Zero)
            {
                Interop.SetForegroundWindow(_handle);
            }

            PauseForm(250);
        }
        
        /// <summary>
        /// Refresh gate: WndEnumProc resets RefreshTicks on each callback, and timer1_Tick counts
        /// it up and clears InRefresh once it reaches MaxRefreshTicks.
        /// </summary>
        private bool InRefresh;
        private int RefreshTicks;
        private int MaxRefreshTicks = 2;

        // refresh list of windows
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshList();
        }
        
        /// <summary>
        /// Last selected window row, never the header, used to reselect that row while the list is
        /// rebuilt; -1 means none.
        /// </summary>
        private int WindowListCurrentIndex = -1;
        
        /// <summary>
        /// Rebuilds the list from scratch. The header row is added before enumeration so each row
        /// WndEnumProc adds stays one ahead of its Windows index.
        /// </summary>
        private void RefreshList()
        {
            // InRefresh is never cleared here or in WndEnumProc; only timer1_Tick clears it, once
            // RefreshTicks reaches MaxRefreshTicks. Until then manual and automatic refreshes are
            // ignored.
            if (InRefresh)
            {
                return;
            }

            InRefresh = true;
            RefreshTicks = 0;
            
            Windows.Clear();
            // create a new Windows list each time rather than appending all the window items
            // so we get the latest status of each window
            ClearListBox1();

            ConsoleCount = 0;
            wasConsole = false;
            
            // Passed through EnumWindows as the lParam of every WndEnumProc call.
            long filter = 137L;

            Interop.Callback cb = new Interop.Callback(WndEnumProc);
            Interop.EnumWindows(cb, filter);
        }

        /// <summary>
        /// Called by EnumWindows for each top-level window. Every path returns 137, so a skipped
        /// window never ends the enumeration early.
        /// </summary>
        public int WndEnumProc(IntPtr hwnd, Int64 lParam)
        {
            // Resetting the count on each callback keeps InRefresh set while windows are still
            // being reported.
            RefreshTicks = 0;
            // Windows that have a parent or owner are left out; only top-level ones are listed.
            IntPtr hOwner = Interop.GetWindowParent(hwnd);
            if (hOwner != IntPtr.Zero)
                return 137; // return TRUE to continue enumeration

            const int nChars = 256;
            StringBuilder Buff = new StringBuilder(nChars);

            Interop.GetWindowText(hwnd, Buff, nChars);

            string _windowText = Buff.ToString();
            
            // Titles shorter than two characters are dropped, which also covers the empty title.
            if (_windowText.Length < 2)
            {
                return 137;
            }

            if (_windowText == "")
            {
                return 137;
            }
            
            
            if (!IsAlphaNumeric(_windowText))
            {
                return 137;
            }
            
            if (_windowText.Contains("About Windows Embedded Compact 2013"))
            {
                return 137;
            }
            
            if (_windowText == "TaskBar")
            {
                return 137;
            }
            if (_windowText == "Desktop")
            {
                return 137;
            }
            
            // Example: with DeletedConsoles holding 1, the first console gets ConsoleCount 2 and
            // is shown as "Console-2". A console right after another accepted console is skipped
            // and clears wasConsole, so a third one in a row is counted again.
            if (_windowText == "Console")
            {
                
                if (wasConsole)
                {
                    wasConsole = false;
                    return 137;
                }
                
                ConsoleCount++;
                while (DeletedConsoles.Contains(ConsoleCount))
                {
                    ConsoleCount ++;
                }
                
                _windowText = _windowText + "-" + ConsoleCount.ToString();
                
                wasConsole = true;
            }
            else
            {
                wasConsole = false;
            }

            
            WindowDetail wi = new WindowDetail(hwnd, _windowText);
            Windows.Add(wi);
            // The handle is shown as an unsigned value so the hex has no sign.
            uint handleAsInt32 = (uint)(int)hwnd;  // display window handle as 8 char hex
            
            
            // Truncation happens after the WindowDetail is stored, so Windows keeps the full
            // label.
            if (_windowText.Length > WindowTextLength)
            {
                _windowText = _windowText.Substring(0,WindowTextLength);
            }
            
            // Example: title "Notepad" and handle 0x1a2b give " Notepad" padded to 30 columns, two
            // spaces, then "0x1a2b" padded to 8.
            AddListBox1Item(String.Format(" {0,-" + WindowTextLength.ToString() + "}  0x{1,-8:x}", _windowText, handleAsInt32 ));


            // When the row just added sits at WindowListCurrentIndex, it is selected again, so the
            // selection survives the rebuild by position. Example: index 3 is restored when the
            // count reaches 4.
            if (listBox1.Items.Count == (WindowListCurrentIndex+1) )
            {
                SetListBox1ItemIndex(WindowListCurrentIndex);
            }
            RefreshTicks = 0;
            return 137;
        }
        
        /// <summary>
        /// Looks up the window of class "HHTaskBar" and hides it; nothing happens if it is not
        /// found.
        /// </summary>
        public void HideStartBar()
        {
            try
            {
                IntPtr hHHTBarWnd = Interop.FindWindowCE("HHTaskBar", null);
                if (hHHTBarWnd != IntPtr.Zero)
                {
                    Interop.SetWindowPos(hHHTBarWnd, IntPtr.Zero, 0, 0, 0, 0, 128u); // hide the Start bar
                }
            }
            catch
            {
                MessageBox.Show("Could not hide Start Bar.");
            }

        }

        /// <summary>
        /// Shows the same window again, placed at 0,0 with a size of 240 by 26.
        /// </summary>
        public void ShowStartBar()
        {
            try
            {
                IntPtr hHHTBarWnd = Interop.FindWindowCE("HHTaskBar", null);
                if (hHHTBarWnd != IntPtr.Zero)
                {
                    Interop.SetWindowPos(hHHTBarWnd, IntPtr.Zero, 0, 0, 240, 26, 64u); // Show the Start bar
                }
            }
            catch
            {
                MessageBox.Show("Could not show Start Bar.");
            }
        }
        
        #endregion Native
        
        /// <summary>
        /// Centres the form in the working area, never left of 0 or above 20, then starts the
        /// one-second timer with an automatic refresh every two ticks, matching the Medium item
        /// checked in the menu. Example: a 480-wide area and a 431-wide form give xPos 24.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Position form in center of screen
            int xPos, yPos;

            Rectangle rcWorkArea = Screen.PrimaryScreen.WorkingArea;

            xPos = (rcWorkArea.Width - this.Width) / 2;
            yPos = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;

            if (xPos < 0)
            {
                xPos = 0;
            }
            if (yPos < 20)
            {
                yPos = 20;
            }
            this.Left = xPos;
            this.Top = yPos;
            
            UpdateCount = 0;
            UpdatePeriod = 2;
            UpdateInterval = 1000;
            
            timer1.Interval = 1000;
            timer1.Enabled = true;
            
            AlwaysOnTop = true;
            AutoRefresh = true;
            
            Font fCourier = new Font("Courier New",10,FontStyle.Regular);
            
            // Set the font to a fixed width to align the different fonts
            try
            {
                // If the font cannot be applied, a message is shown and the form still loads.
                listBox1.Font = fCourier;
            }
            catch (Exception)
            {
                MessageBox.Show("TaskManager prefers to use the \"Courier New\" fonts.\nPlease add \"Courier New\" font Catalog components to your OS, thx", "Compact13TaskManager");
            }
            
            
        }
        
        private bool AlwaysOnTop
        {
            get;
            set;
        }
        
        /// <summary>
        /// Runs once per second: it releases the refresh gate, triggers an automatic refresh when
        /// UpdateCount reaches UpdatePeriod, and raises the form while AlwaysOnTop is set.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)        {
            if (InRefresh)
            {
                // Example with MaxRefreshTicks 2: after the last callback the ticks compare 0, 1
                // and 2, so InRefresh clears on the third tick. That tick then raises UpdateCount
                // to 1, and at UpdatePeriod 2 the following tick refreshes.
                if (RefreshTicks ++ == MaxRefreshTicks)
                {
                    InRefresh = false;
                    UpdateCount = 0;
                }
            }
            // UpdateCount is reset only when the gate clears, so the count toward the next refresh
            // restarts after each refresh finishes.
            if (AutoRefresh && !InRefresh)
            {
                if (++ UpdateCount >= UpdatePeriod)
                {
                    UpdateInterval = 0;
                    RefreshList();
                }
            }
            if (AlwaysOnTop)
            {
                BringToFront();
            }
        }

        private bool AutoRefresh
        {
            get;
            set;
        }
        
        private int UpdateCount
        {
            get;
            set;
        }
        
        private int UpdateInterval
        {
            get;
            set;
        }
        
        private int UpdatePeriod
        {
            get;
            set;
        }
        
        private void menuItem5_Click(object sender, EventArgs e)
        {
            AlwaysOnTop = !AlwaysOnTop;
            menuItem5.Checked = AlwaysOnTop;
        }
        
        /// <summary>
        /// Shared by the four Update Speed items. The clicked item is checked, and its text, with
        /// the "&amp;" mnemonic removed, picks how many ticks pass between refreshes or stops
        /// automatic refresh. Text that matches no case leaves the settings unchanged, though that
        /// item is still checked. The timer is off during the change so no tick runs while the
        /// settings are half set.
        /// </summary>
        private void menuUpdateSpeedSubMenuItems_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            
            menuItem9.Checked = false;
            menuItem10.Checked = false;
            menuItem11.Checked = false;
            menuItem12.Checked = false;
            
            MenuItem mi = (MenuItem)sender;
            mi.Checked = true;

            switch (mi.Text == null ? null : mi.Text.Replace("&", ""))
            {
                case "High":
                    UpdatePeriod = 1;
                    AutoRefresh = true;
                    break;
                case "Medium":
                    UpdatePeriod = 2;
                    AutoRefresh = true;
                    break;
                case "Low":
                    UpdatePeriod = 5;
                    AutoRefresh = true;
                    break;
                case "Stop":
                    AutoRefresh = false;
                    break;
                default:
                    break;
            }

            timer1.Enabled = true;
        }
        
        public delegate void DelegateClearListBox1();

        /// <summary>
        /// This and the next two helpers touch the list box only on the form's thread; from another
        /// thread they call themselves again through Invoke.
        /// </summary>
        private void ClearListBox1()
        {
            if (InvokeRequired)
            {
                this.Invoke(new DelegateClearListBox1(ClearListBox1));
                return;
            }
            listBox1.Items.Clear();
            // Header row at index 0, formatted with the same column widths as the window rows.
            listBox1.Items.Add( String.Format(" {0,-" + WindowTextLength.ToString() + "}  {1,-8}" , "App.","Win Handle") );
        }

        public delegate void DelegateAddListBox1Item(string txt);
        private void AddListBox1Item(String txt)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateAddListBox1Item(AddListBox1Item), new object[] { txt });
                return;
            }
            listBox1.Items.Add(txt);
        }

        public delegate void DelegateSetListBox1ItemIndex(int Index);
        /// <summary>
        /// Keeps WindowListCurrentIndex in step with the selection; -1 clears both.
        /// </summary>
        private void SetListBox1ItemIndex(int Index)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetListBox1ItemIndex(SetListBox1ItemIndex), new object[] { Index });
                return;
            }
            WindowListCurrentIndex = Index;
            listBox1.SelectedIndex = Index;
        }
        
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = listBox1.SelectedIndex;
            // Row 0 is the header; selecting it restores the previously selected window row
            // instead of leaving the header selected, or selects none when a shorter list has no
            // such row.
            if (index != -1 && index != 0)
            {
                WindowListCurrentIndex = index;
            }
            if (index == 0)
            {
                listBox1.SelectedIndex = WindowListCurrentIndex < listBox1.Items.Count ? WindowListCurrentIndex : -1;
            }
        }

        /// <summary>    
        /// Determine if string is alphanumeric.    
        /// </summary>    
        public bool IsAlphaNumeric(string stringValue)
        {
            // Fixing window tile by: appname.exe - extra data
            int pos = stringValue.IndexOf(":");
            if (pos != -1)
            {
                stringValue = stringValue.Substring(0, pos);
            }
            
            // After cutting at the first ':' and removing underscores, hyphens, spaces and dots,
            // only ASCII letters and digits may remain, and an empty result passes. Example:
            // "Setup: Step 1" becomes "Setup" and passes, while a title with "(" or a non-ASCII
            // letter fails.
            stringValue = stringValue.Replace("_", "");
            stringValue = stringValue.Replace("-", "");
            stringValue = stringValue.Replace(" ", "");
            stringValue = stringValue.Replace(".", "");
            bool Result = true;
            string valueToCheck = stringValue.Trim();

            System.Text.RegularExpressions.Regex regex;
            regex = new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9]*$");
            if (!regex.IsMatch(valueToCheck))
            {
                Result = false;
            }
            return Result;
        }


        /// <summary>    
        /// Determine if string is numeric.    
        /// </summary>    
        public bool IsNumeric(string stringValue)
        {
            // Underscores and hyphens are removed before the check, so "12-34" counts as numeric
            // and an empty or all-hyphen string returns true.
            stringValue = stringValue.Replace("_", "");
            stringValue = stringValue.Replace("-", "");
            bool Result = true;
            string valueToCheck = stringValue.Trim();

            System.Text.RegularExpressions.Regex regex;
            regex = new System.Text.RegularExpressions.Regex("^[0-9]*$");
            if (!regex.IsMatch(valueToCheck))
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>    
        /// Determine if string is alphabetical.    
        /// </summary>    
        public bool IsAlpha(string stringValue)
        {
            // Same stripping as IsNumeric, so "a_b" passes and an empty string returns true.
            stringValue = stringValue.Replace("_", "");
            stringValue = stringValue.Replace("-", "");
            bool Result = true;
            string valueToCheck = stringValue.Trim();

            System.Text.RegularExpressions.Regex regex;
            regex = new System.Text.RegularExpressions.Regex("^[a-zA-Z]*$");
            if (!regex.IsMatch(valueToCheck))
            {
                Result = false;
            }
            return Result;
        }

        private void listBox1_KeyPress(Object sender, KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            // Enter acts like the Switch to button on the current selection.
            if (c == (char)Keys.Enter)
            {
                btnSwitchTo_Click(null, null);
            }
        }
        
        /// <summary>
        /// The timer is stopped while the form is hidden for the About box and restored to its
        /// earlier state afterwards, so no refresh or BringToFront runs in the meantime.
        /// </summary>
        private void menuItem14_Click(object sender, EventArgs e)
        {
            bool BackupEnabled = timer1.Enabled;
            timer1.Enabled = false;
            this.Hide();
            AboutBox.ShowAsDialog();
            this.Show();
            timer1.Enabled = BackupEnabled;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events. Refresh Now shares btnRefresh_Click, and the
        /// four speed items share one handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnEndTask = new System.Windows.Forms.Button();
            this.btnSwitchTo = new System.Windows.Forms.Button();
            this.btnNewTask = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabApplications = new System.Windows.Forms.TabPage();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tabControl1.SuspendLayout();
            this.tabApplications.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnEndTask
            // 
            this.btnEndTask.Location = new System.Drawing.Point(153, 333);
            this.btnEndTask.Name = "btnEndTask";
            this.btnEndTask.Size = new System.Drawing.Size(75, 26);
            this.btnEndTask.TabIndex = 1;
            this.btnEndTask.Text = "End Task";
            this.btnEndTask.Click += new System.EventHandler(this.btnEndTask_Click);
            // 
            // btnSwitchTo
            // 
            this.btnSwitchTo.Location = new System.Drawing.Point(234, 333);
            this.btnSwitchTo.Name = "btnSwitchTo";
            this.btnSwitchTo.Size = new System.Drawing.Size(75, 26);
            this.btnSwitchTo.TabIndex = 2;
            this.btnSwitchTo.Text = "Switch to ..";
            this.btnSwitchTo.Click += new System.EventHandler(this.btnSwitchTo_Click);
            // 
            // btnNewTask
            // 
            this.btnNewTask.Location = new System.Drawing.Point(315, 333);
            this.btnNewTask.Name = "btnNewTask";
            this.btnNewTask.Size = new System.Drawing.Size(75, 26);
            this.btnNewTask.TabIndex = 3;
            this.btnNewTask.Text = "New Task";
            this.btnNewTask.Click += new System.EventHandler(this.btnNewTask_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabApplications);
            this.tabControl1.Location = new System.Drawing.Point(35, 31);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(355, 285);
            this.tabControl1.TabIndex = 4;
            // 
            // tabApplications
            // 
            this.tabApplications.Controls.Add(this.listBox1);
            this.tabApplications.Location = new System.Drawing.Point(4, 25);
            this.tabApplications.Name = "tabApplications";
            this.tabApplications.Size = new System.Drawing.Size(347, 256);
            this.tabApplications.Text = "Applications";
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(-4, 2);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(355, 258);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listBox1_KeyPress);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem4);
            this.mainMenu1.MenuItems.Add(this.menuItem6);
            this.mainMenu1.MenuItems.Add(this.menuItem13);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem2);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.Text = "&File";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "New &Task (Run)";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "E&xit";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click_1);
            // 
            // menuItem4
            // 
            this.menuItem4.MenuItems.Add(this.menuItem5);
            this.menuItem4.Text = "Options";
            // 
            // menuItem5
            // 
            this.menuItem5.Checked = true;
            this.menuItem5.Text = "&Always on top";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.MenuItems.Add(this.menuItem7);
            this.menuItem6.MenuItems.Add(this.menuItem8);
            this.menuItem6.Text = "&View";
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "&Refresh Now";
            this.menuItem7.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.MenuItems.Add(this.menuItem9);
            this.menuItem8.MenuItems.Add(this.menuItem10);
            this.menuItem8.MenuItems.Add(this.menuItem11);
            this.menuItem8.MenuItems.Add(this.menuItem12);
            this.menuItem8.Text = "&Update Speed";
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "&High";
            this.menuItem9.Click += new System.EventHandler(this.menuUpdateSpeedSubMenuItems_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Checked = true;
            this.menuItem10.Text = "&Medium";
            this.menuItem10.Click += new System.EventHandler(this.menuUpdateSpeedSubMenuItems_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Text = "&Low";
            this.menuItem11.Click += new System.EventHandler(this.menuUpdateSpeedSubMenuItems_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Text = "&Stop";
            this.menuItem12.Click += new System.EventHandler(this.menuUpdateSpeedSubMenuItems_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.MenuItems.Add(this.menuItem14);
            this.menuItem13.Text = "&Help";
            // 
            // menuItem14
            // 
            this.menuItem14.Text = "&About";
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(35, 333);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 26);
            this.btnRefresh.TabIndex = 5;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(431, 373);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnNewTask);
            this.Controls.Add(this.btnSwitchTo);
            this.Controls.Add(this.btnEndTask);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Text = "Compact 2013 Task Manager";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabApplications.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One enumerated window: its handle and the label built by WndEnumProc, including any
        /// console number, before it is cut for display.
        /// </summary>
        public class WindowDetail
        {
            public IntPtr Handle { get; set; }
            public string WindowText { get; set; }

            public WindowDetail() { }

            public WindowDetail(IntPtr handle, string windowText)
            {
                this.Handle = handle;
                this.WindowText = windowText;
            }
        }
    }
}
