namespace CustomControls.Controls
{
    /// <summary>
    /// The program's main window base (Project.Shell's MainWindow); it looks and behaves as a plain WPF window.
    /// </summary>
    public class Window : System.Windows.Window
    {
    }
}
