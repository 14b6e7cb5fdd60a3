using System;
using System.Windows.Forms;

namespace zenviBex
{
    static class Program
    {
        /// <summary>
        /// Launcher LUPA: Form2 updates the database and the catalogue, then starts it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form2());
        }
    }
}
