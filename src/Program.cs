using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TransponderReport
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
             // Set the process priority to high if running on Windows so that there is less dropped data whilst logging
            if ((Environment.OSVersion.Platform == PlatformID.Win32Windows) || (Environment.OSVersion.Platform == PlatformID.Win32NT))
            {
                Process curProcess = Process.GetCurrentProcess();
                curProcess.PriorityBoostEnabled = true;
                // High class gives this process precedence over normal-priority programs, so fewer
                // messages are dropped while logging, at other applications' expense.
                curProcess.PriorityClass = ProcessPriorityClass.High;
            }
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
            
        }


    }
}
