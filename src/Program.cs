/*
 * Starts the form, optionally taking the database connection string from the command line.
 */
using System;
using System.Windows.Forms;

namespace Phone_Book
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ApplicationConfiguration.Initialize();
            Form1 form = new Form1();
            // Only the first argument is used, and it replaces conString before Run, so the Load
            // event's first query uses it.
            if (args.Length > 0)
                form.conString = args[0];
            Application.Run(form);
        }
    }

    internal static class ApplicationConfiguration
    {
        /// <summary>
        /// Sets up visual styles and text rendering before the first window.
        /// </summary>
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
