using System;
using System.Windows.Forms;

namespace RenneBex
{
    static class Program
    {
        // The program starts at sign-in; LoginForm opens the main window.
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LoginForm());
        }
    }
}
