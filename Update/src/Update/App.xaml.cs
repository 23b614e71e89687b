/*
 * Starts the updater from one command-line argument of four semicolon-separated fields: archive
 * path, program file name, target folder and log folder. With all four present it runs the update
 * on a background thread while a modal progress window is shown, then shuts the application down;
 * otherwise it exits at once.
 */
using Update.Utilities;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;

namespace Update
{
   /// <summary>
   /// Interaction logic for App.xaml
   /// </summary>
   public partial class App : Application
   {
      protected override void OnStartup(StartupEventArgs e)
      {
         Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 40 });

         base.OnStartup(e);

         string[] cl = e.Args;

         if(cl.Length > 0)
         {
            var tr = cl[0].Split(new[]{ ";" }, StringSplitOptions.None);
            
            if(tr.Length >= 4)
            {
               LogMesage.Instance.Init(tr[3]);
               // The worker ends the app through the dispatcher, which closes the dialog and lets
               // ShowDialog return.
               new Thread(() =>
               {
                  Thread.Sleep(1500);
                  
                  UpdateTool.Instance.Extract(tr[0],tr[2],tr[1]);

                  if(System.IO.File.Exists(tr[0]))
                  {
                     System.IO.File.Delete(tr[0]);
                  }
                  
                  UpdateTool.Instance.OnUpdateProgress(100);
                  Thread.Sleep(300);
                  Current.Dispatcher.Invoke(Current.Shutdown);
               }) { IsBackground = true }.Start();

               new MainWindow().ShowDialog();
            }
         }

         Current?.Shutdown();
      }
   }
}
