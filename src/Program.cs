using System;
using System.Windows.Forms;

namespace QslPrint
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Standard start-up for Windows Forms. These settings must be applied before the first
            // form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new QslPrint());
        }
    }
}
