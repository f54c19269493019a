using System;
using System.IO;
using System.Windows.Forms;

namespace Prinetia
{
    /// <summary>
    /// Punkt startowy programu
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Otwiera główne okno z plikiem z pierwszego argumentu, a bez niego z interakcje.txt obok programu
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args.Length > 0 ? args[0]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "interakcje.txt")));
        }
    }
}
