/*
 * Starts the application by building the main form, loading saved settings before the message loop
 * runs, and saving them once it ends.
 */
using System;
using System.Windows.Forms;

namespace obralio
{
    static class Program
    {
        public static AppSettings appSetting = new AppSettings();
        public static string startupCurrentDir;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            startupCurrentDir = Environment.CurrentDirectory;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MasterForm win = new MasterForm();

            appSetting.Resume(win);
            Application.Run(win);
            // Runs only after Application.Run returns, when the main form has closed.
            appSetting.Save();
        }
    }
}
