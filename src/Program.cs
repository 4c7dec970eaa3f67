using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Xml.XPath;
using Microsoft.Win32;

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
                    if (Directory.Exists(arg.Substring(5)))
                        workingDir = arg.Substring(5);
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Main main = new Main(showWindow, workingDir);
            Application.Run();
        }
    }
}
