using System.Windows;
using ResourcesBridge;
using Utilities.Localization;

namespace Module.Clean;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{

}
