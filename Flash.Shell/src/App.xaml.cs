/*
 * Reads image paths from the command-line arguments in the order PDA, bootloader, CP, CSC, and
 * quits when none are given. Any path whose argument is absent stays null in Config.
 */
using System.Windows;

namespace Flash.Shell
{

    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length == 0)
            {
                Shutdown();
                return;
            }
            Config.pda = e.Args[0];
            if (e.Args.Length > 1)
            {
                Config.bootloader = e.Args[1];//BL
                Config.cp = e.Args.Length > 2 ? e.Args[2] : null;//CP
                Config.csc = e.Args.Length > 3 ? e.Args[3] : null;//CSC
            }
        }
    }
}
