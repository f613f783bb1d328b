/*
 * Declares the coredll.dll entry points Form1 uses to list other programs' top-level windows and
 * read their titles. It also lets Form1 find a window by class name, bring one to the front,
 * position it, and post it a message. The functions are called directly and are not wrapped.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TaskManager
{
    /// <summary>
    /// The calls into Windows CE's coredll.dll that Form1 makes.
    /// </summary>
    public static class Interop
    {
        /// <summary>
        /// Receives each window handle from EnumWindows together with the caller's lParam.
        /// </summary>
        public delegate int Callback(IntPtr hwnd, Int64 lParam);

        [DllImport("coredll.dll")]
        public static extern int EnumWindows(Callback lpEnumFunc, long lParam);

        [DllImport("coredll.dll", EntryPoint = "GetParent")]
        public static extern IntPtr GetWindowParent(IntPtr hWnd);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("coredll.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("coredll.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Binds to FindWindow under another name. A null argument matches any class or any title.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowCE(string lpClassName, string lpWindowName);

        [DllImport("coredll.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
    }
}
