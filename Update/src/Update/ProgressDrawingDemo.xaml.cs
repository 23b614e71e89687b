/*
 * Shows update progress as text, subscribing to the shared progress event and marshalling each
 * value onto the UI thread because it is raised from worker threads.
 */
using System.Windows;

namespace Update
{
   /// <summary>
   /// Interaction logic for MainWindow.xaml
   /// </summary>
   public partial class MainWindow : Window
   {
      public MainWindow()
      {
         InitializeComponent();
         Utilities.UpdateTool.Instance.UpdateProgress += Instance_UpdateProgress;
      }

      private void Instance_UpdateProgress(double obj)
      {
         Application.Current.Dispatcher.Invoke(() =>
         {
            AP.Text = obj.ToString();
         });
      }
   }

}
