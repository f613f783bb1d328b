/*
 * Runs Form1 as the main window until it closes.
 */
using System.Windows.Forms;

namespace TaskManager
{
    static class Program
    {
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
