/*
 * Startup reads command-line switches and asks MainForm.CheckFlashVersion whether to restart or
 * close. It then relaunches itself with "/restarted", runs MainForm, or exits with code 0.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MotorController
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string argomenti = "";
            foreach (string arg in args)
            {
                // Arguments are lowercased and joined with carriage returns. The Contains checks
                // below therefore match switches regardless of case, and also where they appear
                // inside a longer argument.
                argomenti += arg.ToLower() + "\r";
                Console.WriteLine(arg);
            }
            bool restartingApplication=argomenti.Contains("/restarted");
            Server.ModalitaSoloServer = argomenti.Contains("/soloserver");
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool ForceFlashRestart = false;
            bool CloseApplication = false;
            MainForm.CheckFlashVersion(false, out ForceFlashRestart, out CloseApplication);

            // A restart is requested, but this process was itself launched with "/restarted", so
            // it closes instead; this stops the application from relaunching itself endlessly.
            if (ForceFlashRestart & restartingApplication)
            {
                ForceFlashRestart = false;
                CloseApplication = true;
            }
            if (ForceFlashRestart)
            {
                MainForm.RestartApplication("/restarted");
                Environment.ExitCode = 0;
                return;
            }
            else if (!CloseApplication)
            {
                Application.Run(new MainForm());
            }
            else
            { 
                Environment.ExitCode = 0; 
            }
            
        }
    }
}
