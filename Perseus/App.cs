using System;
using System.Windows;
using PerseusLib.Wpf;

namespace Perseus
{
    public static class App
    {
        /// <summary>
        /// Opens the main window with the files given on the command line. The program ends when
        /// the main window closes, also while the hidden multi-processing window is still open.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var application = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
            application.Run(new PerseusMainWindow(args));
        }
    }
}
