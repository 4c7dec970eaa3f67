/*
 * Entry point: reads the /quiet and /dir: switches, builds the settings form and runs a message
 * loop not tied to any form.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace EveSkillNotify
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool showWindow = true;
            string workingDir = "";

            foreach (string arg in args)
            {
                if (arg == "/quiet")
                    showWindow = false;
                else if (arg.StartsWith("/dir:"))
                {
                    // Substring(5) drops the "/dir:" prefix, so "/dir:Logs" gives "Logs"; missing
                    // directories are ignored.
                    if (Directory.Exists(arg.Substring(5)))
                        workingDir = arg.Substring(5);
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new Main(showWindow, workingDir);
            // With no form passed in, hiding or closing Main does not end the loop.
            Application.Run();
        }
    }
}
