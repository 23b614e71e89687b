using Module.Extract.Service;
using Prism;
using Prism.Ioc;
using System.Windows;
using CustomControls.Common;

namespace Module.Extract
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
